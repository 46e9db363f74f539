/*
 * Small generic containers with public fields that group two, three or four values. Only Pair
 * defines value equality, comparing both members with their own Equals, so it can be used as a
 * dictionary key; Triple and Quadruple keep the default reference equality. Each finalizer resets
 * the fields to their defaults.
 */
using System;

public class Pair<Type1, Type2> : IEquatable<Pair<Type1, Type2>>
{
    public Type1 first;
    public Type2 second;

    public Pair(Type1 iFirst, Type2 iSecond)
	{
        first = iFirst;
        second = iSecond;
	}

    //override object.Equals
    public override bool Equals(object obj)
    {
        // A non-Pair or null argument becomes null through the cast and compares unequal.
        return Equals (obj as Pair<Type1, Type2>);
    }
    
    //override GetHashCode
    public override int GetHashCode()
    {
        // Adds the members' hash codes; both must be non-null or this throws, and swapped values
        // of the same type give the same hash.
        return first.GetHashCode() + second.GetHashCode();
    }

    public bool Equals(Pair<Type1, Type2> obj)
    {
        // Null compares unequal; otherwise both members must match, with first's and second's
        // Equals deciding.
        bool isEquals = obj != null;
        isEquals = isEquals && first.Equals(obj.first) && second.Equals(obj.second);

        return isEquals;
    }

    ~Pair()
    {
        first = default(Type1);
        second = default(Type2);
    }
    
}

public class Triple<Type1, Type2, Type3>
{
    public Type1 first;
    public Type2 second;
    public Type3 third;

    public Triple(Type1 iFirst, Type2 iSecond, Type3 iThird)
    {
        first = iFirst;
        second = iSecond;
        third = iThird;
    }

    ~Triple()
    {
        first = default(Type1);
        second = default(Type2);
        third = default(Type3);
    }
}

public class Quadruple<Type1, Type2, Type3, Type4>
{
    public Type1 first;
    public Type2 second;
    public Type3 third;
    public Type4 fourth;

    public Quadruple(Type1 iFirst, Type2 iSecond, Type3 iThird, Type4 iFourth)
    {
        first = iFirst;
        second = iSecond;
        third = iThird;
        fourth = iFourth;
    }

    ~Quadruple()
    {
        first = default(Type1);
        second = default(Type2);
        third = default(Type3);
        fourth = default(Type4);
    }
}
