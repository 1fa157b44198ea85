// Stand-in for NGUI's BetterList<T>, written for this game: a growable list with a public buffer and size.
using System.Collections.Generic;

public class BetterList<T>
{
	public delegate int CompareFunc(T left, T right);

	public T[] buffer;
	public int size = 0;

	public T this[int i]
	{
		get { return buffer[i]; }
		set { buffer[i] = value; }
	}

	void Grow()
	{
		T[] newList = new T[buffer == null ? 32 : buffer.Length << 1];
		if (buffer != null && size > 0) System.Array.Copy(buffer, newList, size);
		buffer = newList;
	}

	public void Clear() { size = 0; }

	public void Add(T item)
	{
		if (buffer == null || size == buffer.Length) Grow();
		buffer[size++] = item;
	}

	public void Insert(int index, T item)
	{
		if (buffer == null || size == buffer.Length) Grow();
		if (index < 0 || index >= size) { Add(item); return; }
		System.Array.Copy(buffer, index, buffer, index + 1, size - index);
		buffer[index] = item;
		++size;
	}

	public bool Remove(T item)
	{
		if (buffer == null) return false;
		EqualityComparer<T> comp = EqualityComparer<T>.Default;
		for (int i = 0; i < size; ++i)
		{
			if (comp.Equals(buffer[i], item)) { RemoveAt(i); return true; }
		}
		return false;
	}

	public void RemoveAt(int index)
	{
		if (buffer == null || index < 0 || index >= size) return;
		--size;
		System.Array.Copy(buffer, index + 1, buffer, index, size - index);
		buffer[size] = default(T);
	}

	public T[] ToArray()
	{
		T[] list = new T[size];
		if (size > 0) System.Array.Copy(buffer, list, size);
		return list;
	}

	public void Sort(CompareFunc comparer)
	{
		if (size > 1) System.Array.Sort(buffer, 0, size, Comparer<T>.Create((a, b) => comparer(a, b)));
	}
}
