/*
 * Maps keys to creation delegates so that objects can be built by key: Register stores a delegate
 * and New looks it up and invokes it.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class ClassFactory<TKey, TObj> {

	//MEMBRI PRIVATI
	private Dictionary<TKey, Func<TObj>> createRegistry = new Dictionary<TKey, Func<TObj>>();

	//DESTRUTTORE
	~ClassFactory(){ createRegistry.Clear(); createRegistry = null; }

	//REGISTRAZIONE
	public void Register(TKey key, Func<TObj> create)
	{
		// Dictionary.Add throws ArgumentException when the key is already registered.
		createRegistry.Add(key, create);
	}

	//CREAZIONE DELL'OGGETTO
	public TObj New(TKey key)
	{
		// A key that was never registered throws KeyNotFoundException.
		var createFunc = createRegistry[key];
		return createFunc();
	}

	//ENUMERATOR
	public Dictionary<TKey, Func<TObj>>.Enumerator GetEnumerator(){ return createRegistry.GetEnumerator(); }
}
