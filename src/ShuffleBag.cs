using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Draws without replacement by moving picked items to the end of the list. When the cursor runs
/// out, the bag restarts over all items.
/// </summary>
public class ShuffleBag<T>{
	public int cursorCurrent;
	List<T> types;
	int cursorMax;
    /// <param name="_size">Set this to the max size of your collection to minimize object allocation.</param>
    public ShuffleBag(int _size = 20){
		this.types = new List<T>(_size);
	}
	public ShuffleBag(T[] _array){
		types = new List<T>(_array);
		shuffleAll();
	}
	public void shuffleAll(){
		// ArrayTools.shuffle's result replaces the list, so a list passed to setData is no longer
		// the one held.
		var result = ArrayTools.shuffle(types.ToArray());
		types = new List<T>(result);
		ResetCursor();
	}
	public bool Contains(T _object){
		return types.Contains(_object);
	}
	public void remove(T _object){
		if(Contains(_object)){
			types.Remove(_object);
			// Changing the contents restarts the draw cycle.
			ResetCursor();
		}
	}
	public void Add(T _object, int _quantity)
	{
		for(int i = 0; i < _quantity; i++)
			types.Add(_object);
		
		ResetCursor();
	}
	/// <summary>
	/// Sets list of objects to be distributed randomly
	/// </summary>
	/// <param name="_data">list of objects</param>
	public void setData(List<T> _data)
	{
		types = _data;
		shuffleAll();
		ResetCursor();
	}
	/// <summary>
	/// Sets list of objects to be distributed randomly without shuffling
	/// </summary>
	/// <param name="_data">list of objects</param>
	public void setDataNoShuffle(List<T> _data)
	{
		// The list is kept by reference and the cursor is kept too, so a restored bag carries on
		// from its saved place; a cursor past the end of a shorter list restarts the cycle.
		types = _data;
		if (cursorCurrent > types.Count - 1)
			ResetCursor();
	}
	
	void ResetCursor()
	{
		cursorMax = types.Count - 1;
		// The cursor starts at the last index, and it marks the boundary between undrawn items and
		// drawn items.
		cursorCurrent = cursorMax ;
	}
	public List<T> getData()
	{
		return types;
	}
	
	/// <summary>
	/// Gets next random object at random order keeping even distribution.
	/// </summary>
	/// <remarks>In the Shuffle class you can call this endless and it shall never return null,
	/// of course, if the source.Count is zero - an exception is thrown,
	/// but anyway to abuse the Next function in such a way shall not happen anyway.</remarks>
	public T getNext(){
		// The last remaining item at index 0 is returned without a random pick, and a new cycle
		// starts. With 3 items, draws 1 and 2 are random and draw 3 is index 0.
		if (cursorCurrent < 1) {
			ResetCursor();
			return types[0];
		}
		
		// The upper bound is exclusive, so the slot at the cursor cannot be picked on this draw.
		// Each item therefore still appears once per cycle.
		int rnd = UnityEngine.Random.Range(0, cursorCurrent);
		
		//swap places
		T choice = types[rnd];
		types[rnd] = types[cursorCurrent];
		types[cursorCurrent] = choice;
		cursorCurrent--;
		return choice;
	}
}
