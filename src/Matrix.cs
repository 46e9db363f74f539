/*
 * A generic row-major matrix stored in one flat array, with serialized dimensions, cell access,
 * bulk fill and text output; MatrixVector3 fixes the element type to Vector3.
 */
using UnityEngine;

[System.Serializable]

// Simple Matrix class
public class Matrix<Elem> where Elem : new()
{
	[SerializeField]
	Elem[]	mMatrix;
	/// <summary>
	/// Dimensions are serialized so the indexer keeps its layout after deserialization.
	/// </summary>
	[SerializeField]
	int 	mNumColumn;
	[SerializeField]
	int		mNumRow;
	
	public Matrix (int iNumRow, int iNumColumn)
	{
		mNumRow = iNumRow;
		mNumColumn = iNumColumn;
		mMatrix = new Elem[mNumColumn * mNumRow];
	}

	public Elem[] ToArray ()
	{
		// Returns the backing array itself, so writes to it change the matrix.
		return mMatrix;
	}
	
	public int NumColumn {
		get {
			return mNumColumn;
		}
	}
	
	public int NumRow {
		get {
			return mNumRow;
		}
	}
	
	public Elem this[int row, int column] {
		// Cell (row, column) sits at row*mNumColumn+column; in a 2x3 matrix, [1,2] is index 5.
		get{ return mMatrix [row * mNumColumn + column];} 
		set{mMatrix[row * mNumColumn + column] = value;}
	}
	
	public void Reset ()
	{
		// default(Elem) is null for reference types despite the new() constraint.
		SetAllMatrixWith (default(Elem));
	}
	
	public void SetAllMatrixWith (Elem iValue)
	{
		for (int i = 0; i < mMatrix.Length; i++) {
			mMatrix [i] = iValue;
		}
	}
	
	public override string ToString ()
	{
		string res = string.Empty;
		res += "{\n";
		
		for (int row = 0; row < mNumRow; row++) {
			for (int col = 0; col < mNumColumn; col++) {
				res += this [row, col].ToString () + " ";
			}	
			
			res += "\n";
		}
		
		res += "}";
		
		return res;
	}
}


[System.Serializable]
public class MatrixVector3:Matrix<Vector3>
{
	public MatrixVector3 (int iNumRow, int iNumColumn):base(iNumRow, iNumColumn)
	{
		
	}
}
