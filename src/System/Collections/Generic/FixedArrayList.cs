/*
 * Keeps a fixed-size pool of T objects, cloned from a template at construction, and hands them out
 * on Add instead of storing the caller's objects. In-use slots form a doubly linked list in
 * insertion order, from start to end, through the nextList and prevList index arrays. Unused slots
 * form a free list through freeList, headed by currentFree. The value capacity marks the end of a
 * list. Enumeration, indexing, CopyTo, Contains and Remove walk the in-use list from start, so
 * they take up to Count steps.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace System.Collections.Generic
{
	public class FixedArrayList<T> : ICollection<T>
		where T : class, IEquatable<T>, ICloneable, new()
	{
		// Vars
		internal T[]        pool;
		private readonly uint capacity;
		
		private uint[]      freeList;
		private uint[]      nextList;
		private uint[]      prevList;
		
		private uint        currentFree;
		private uint        count;
		
		private uint        start;
		private uint        end;
		
		/** Constructor
		 * @param capacity  max elements in array
		 **/			
		public FixedArrayList(uint capacity) : this(capacity, new T())
		{
		}
		
		private FixedArrayList()
		{
			currentFree = start = end = 0;
		}
		
		/** Constructor
		 * @param capacity  max elements in array
		 * @param template  Used as a template class object for cloning components. Used if not empty
		 **/		
		public FixedArrayList(uint capacity, T template) : this()
		{
			this.capacity = capacity;
			
			pool          = new T[capacity];
			freeList      = new uint[capacity];
			nextList      = new uint[capacity];
			prevList      = new uint[capacity];
			
			InitLogicList(capacity, template);
			
			currentFree   = start   = end = 0;
		}
		
		bool     ICollection<T>.IsReadOnly { get { return false; }}
		
		IEnumerator<T>   IEnumerable<T>.GetEnumerator  () { return new FixedArrayListEnumerator(this);}
		IEnumerator      IEnumerable.   GetEnumerator  () { return new FixedArrayListEnumerator(this);}
		void ICollection<T>.Add(T elem)                  { Add(out elem); }
		
		// Aux Functions
		private void InitLogicList(uint capacity, T template)
		{
			for (uint arrayIndex = 0; arrayIndex < capacity; arrayIndex++) 
			{
				// Each slot gets its own clone of template, so no two slots share an instance, and
				// the template itself is never handed out.
				pool[arrayIndex]     = (T)template.Clone (); 
				// The free list starts as 0→1→…→capacity-1→capacity, so slots are handed out in
				// index order.
				freeList[arrayIndex] = arrayIndex + 1;
				nextList[arrayIndex] = capacity; 
				prevList[arrayIndex] = capacity; 
			}
		}
		
		// Interface Implementations
		public int Count            { get { return (int)count; }}
		public uint Capacity        { get { return capacity;   }}
		
		public void CopyTo(T[] array, int arrayIndex)
		{
			uint     trueIndex = 0;
			
			uint	arrIndex  = start;
			
			// Writes elements from logical position arrayIndex onward starting at array[0]; with 5
			// elements and arrayIndex 2, positions 2, 3 and 4 go to array[0..2].
			while ((trueIndex < count) && (arrIndex != capacity))
			{
				// For the subarray that we need
				if (trueIndex >= arrayIndex)
				{
					array [trueIndex - arrayIndex] = pool [arrIndex];
				}
				
				trueIndex++;
				
				arrIndex = nextList[arrIndex];
			}
		}

		public void Clear()
		{
			for (uint arrayIndex = 0; arrayIndex < capacity; ++arrayIndex) 
			{
				freeList[arrayIndex] = arrayIndex + 1;
				nextList[arrayIndex] = capacity; 
				prevList[arrayIndex] = capacity; 
			}

			// Only the links are reset; the pooled objects keep whatever state they had.
			currentFree   = start   = end = 0;
			count         = 0;
		}
		
		public void Add(out T elem)
		{
			// Get free index
			uint   nextFree  = freeList[currentFree];
			// Count must stay below Capacity: once every slot is taken, currentFree equals
			// capacity and indexing the arrays with it throws. The object returned is the slot's
			// pooled instance and is not reset, so a reused slot still holds its earlier values.
			T      outElem   = pool [currentFree];
			
			// Update next
			if (count == 0)
				start            = currentFree;
			else
				nextList[end]    = currentFree;
			nextList[currentFree]= capacity;
			prevList[currentFree]= end;
			
			// Inc Ptr
			end                  = currentFree;
			// With capacity 3, the first Add takes slot 0 and moves currentFree to 1, and the
			// second takes slot 1 and links 0→1.
			currentFree          = nextFree;
			
			// Count
			++count;
			
			// Set Out Value
			elem = outElem;      }
		
		public bool Remove(T elem)
		{
			// Removes the first in-use element that T's Equals matches and puts its slot at the
			// head of the free list, so the next Add reuses it and appends it at the end; with
			// slots 0→1 in use, removing 0 sets start to 1 and currentFree to 0.
			uint index = start;
			
			// Find
			while (index != capacity)		
			{
				if (pool[index].Equals(elem))
				{
					// Relink Node PrevNode->NextNode
					if (index == end)
						end = prevList[index];
					else
						prevList[nextList[index]] = prevList[index];
					
					// Relink Node NextNode<-PrevNode
					if (index == start)
						start = nextList[index];
					else
						nextList[prevList[index]] = nextList[index];
					
					// Insert
					freeList[index] = currentFree;
					currentFree     = index;
					
					// Invalidate
					nextList[index] = capacity;
					prevList[index] = capacity;
					--count;
					return true;
				}
				
				index = nextList[index];
			}
			return false;
		}
		
		public bool Contains(T elem)
		{
			bool fnd = false;
			
			uint index = start;
			
			while (index != capacity)
			{
				// The result is true when any in-use element equals elem.
				fnd = fnd || pool[index].Equals(elem);
				index = nextList[index];
			}
			
			return fnd;
		}

		public T this[uint index]
		{
			get {

				// Walks position by position from start, so an index at or past Count returns
				// null.
				T ret = null;

				uint     trueIndex       = 0;
				uint     iternalIndex    = start;

				while ((trueIndex < count) && (iternalIndex != capacity))
				{
					// For the subarray that we need
					if (trueIndex == index)
					{
						ret = pool [iternalIndex];
					}

					trueIndex++;

					iternalIndex = nextList[iternalIndex];
				}

				return ret;
			}
		}
		
		/// Internal public
		internal uint Start()
		{
			return start;
		}
		
		internal bool HaveNext(ref uint iternalIndex)
		{
			// Returns false only when the index is already the end marker; otherwise it advances
			// the index along nextList, even when that reaches the marker.
			bool ret     = (iternalIndex == capacity) ? false : true;
			
			if (ret)
				iternalIndex = nextList[iternalIndex];
			
			return ret;
		}
		
		/// Enumerator
		public class FixedArrayListEnumerator : IEnumerator<T>
		{
			FixedArrayList<T> coll;
			uint            iternalIndex;
			T			    currentElem;
			
			public FixedArrayListEnumerator(FixedArrayList<T> coll)
			{
				currentElem  = null;
				
				iternalIndex = coll.Start ();
				
				this.coll = coll;
			}
			
			void IDisposable.Dispose ()
			{
			}
			
			object IEnumerator.Current {
				get { return Current;}
			}
			
			public bool MoveNext()
			{
				if (coll.Count == 0 || iternalIndex == coll.Capacity)
					return false;
				
				// Reads the slot before advancing, so MoveNext returns true for the last element;
				// the next call returns false because the index then equals capacity.
				currentElem  = coll.pool[iternalIndex];
				
				return       coll.HaveNext(ref iternalIndex);
			}
			
			public void Reset()
			{
				// Goes back to the current head, which reflects any Adds or Removes made since the
				// enumerator was created.
				iternalIndex = coll.Start ();
				
				currentElem = null;
			}
			
			public T Current  
			{
				get {
					return currentElem;
				}
			}
		}
	}
}
