/*
 * Serializable mutable holder of two values of one type, first and second.
 */
using System;

namespace Utils
{
    [Serializable]
    public class PairOfTarget<T>
    {
        public T first;
        public T second;
    }
}
