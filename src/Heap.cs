using System.Collections.Generic;
using System;

/// <summary>
/// Binary min-heap kept in a list; the root is the element the comparison ranks lowest.
/// </summary>
public sealed class Heap<T> {
    List<T> _elements;
    Comparison<T> _comparer;

    public Heap(Comparison<T> comp)
    {
        _elements = new System.Collections.Generic.List<T>();
        _comparer = comp;
    }

    /// <summary>
    /// On an empty heap this returns default(T) and doesn't throw, so null can stand for either
    /// empty or a stored default value.
    /// </summary>
    public T PopRoot()
    {
        if (_elements.Count > 0)
        {
            //Save the root of the heap
            T root = _elements[0];

            //Grab the bottom right, put it on top.
            _elements[0] = _elements[_elements.Count - 1];
            _elements.RemoveAt(_elements.Count - 1);

            //Rebalance the tree and return the root
            HeapifyDown(0);
            return root;
        }
        return default(T);
    }

    public void Insert(T t)
    {
        _elements.Add(t);
        HeapifyUp(_elements.Count - 1);
    }

    /// <summary>
    /// Linear search in heap order, not sorted order.
    /// </summary>
    public T Find(Predicate<T> match)
    {
        return _elements.Find(match);
    }

    public void Clear()
    {
        _elements.Clear();
    }

    /// <summary>
    /// Rebuilds the heap by inserting again; call it after elements change in ways that affect
    /// their order.
    /// </summary>
    public void Heapify()
    {
        List<T> elementsCopy = _elements;
        _elements = new List<T>();

        //Naively add because these elements probably still are in relatively sorted order
        for (int i = 0; i < elementsCopy.Count; i++)
        {
            Insert(elementsCopy[i]);
        }
    }

    public int Count { get { return _elements.Count; } }

    /// <summary>
    /// Returns a sorted copy and leaves the heap untouched.
    /// </summary>
    public List<T> ToList()
    {
        List<T> list = new List<T>(_elements);
        list.Sort(_comparer);
        return list;
    }

    int Parent(int i)
    {
        // Floor of (i - 1) / 2, for example 5 -> 2 and 6 -> 2; index 0 is never passed because
        // HeapifyUp checks index > 0.
        return (int)((i - 1) / 2f);
    }

    int LeftChild(int i)
    {
        return 2 * i + 1;
    }

    int RightChild(int i)
    {
        return 2 * i + 2;
    }

    //Trade up until heap comparison between children is less than zero.
    //The root of the heap will be the lowest value
    void HeapifyUp(int index)
    {
        if (index > 0)
        {
            int parentIndex = Parent(index);
            if (_comparer(_elements[index], _elements[parentIndex]) < 0)
            {
                T tmp = _elements[index];
                _elements[index] = _elements[parentIndex];
                _elements[parentIndex] = tmp;

                HeapifyUp(parentIndex);
            }
        }
    }

    //Trade down until heap comparison between children is less than zero.
    //The root of the heap will be the lowest value 
    void HeapifyDown(int index)
    {
        int leftIndex = LeftChild(index);
        int rightIndex = RightChild(index);


        if (leftIndex < _elements.Count)
        {
            int bestChild = leftIndex;
            if (rightIndex < _elements.Count)
            {
                // On a tie the left child is chosen.
                if (_comparer(_elements[leftIndex], _elements[rightIndex]) > 0)
                    bestChild = rightIndex;
            }

            if (_comparer(_elements[index], _elements[bestChild]) > 0)
            {
                T tmp = _elements[index];
                _elements[index] = _elements[bestChild];
                _elements[bestChild] = tmp;

                HeapifyDown(bestChild);
            }
        }
    }

}
