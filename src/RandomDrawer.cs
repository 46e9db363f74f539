using System;
using System.Collections.Generic;
using UnityEngine;

// RandomDrawer estrae un elemento in base alla sua probabilità. Con il comportamento non fisso, dopo ogni estrazione
// il fattore di rettifica dell'elemento estratto [Risultato "A"] ne modifica la probabilità di (Valore del modificatore) * (Possibilità di "A")
// e la stessa quantità viene ripartita in senso opposto su tutti gli altri risultati [non "A"].

public class RandomDrawer<T> where T : struct, IEquatable<int>
{	
	/// <summary>
	/// Both chance tables and the factor table share the same keys, added together in Add, so every
	/// lookup by an extracted item finds an entry.
	/// </summary>
	Dictionary<T, float> fixedExtractionChances; // dizionario che mantiene le possibilità originali (più o meno)
	Dictionary<T, float> dynamicExtractionChances; // dizionario che mantiene le possibilità modificate

	System.Random random; // mantiene un riferimento al Random di sistema per il random dell'uscita dell'evento
	ChanceType chanceType; // assegna al drawer un tipo di comportamento [Fisso/Dinamico]
	List<T> items; // Elenco elementi
	Dictionary<T, int> itemsExtractionCount; // Elenco quante volte è stato estratto l'elemento
	Dictionary<T, int> itemsExtractionHistoryCount; // Elenco delle estrazioni totali per ogni elemento
	Dictionary<T, float> fixedChanceFactor; // Eleco coefficienti [valore da 1 a -1]

	/// <summary>
	/// The same seed gives the same sequence of draws, so a match can be replayed by reusing it.
	/// </summary>
	public RandomDrawer( int seed, ChanceType chanceType )
	{
		random = new System.Random( seed );
		this.chanceType = chanceType;

		items = new List<T>(); // Gli elementi saranno gli stessi per entrambi i behaviour
		itemsExtractionCount = new Dictionary<T, int>(); // Il contatore di estrazioni che mi permette sapete quante volte è stato estratto di un elemento
		itemsExtractionHistoryCount = new Dictionary<T, int>(); // Lo storico delle estrazioni
		fixedExtractionChances = new Dictionary<T, float>(); // Reimposta dei valori
		dynamicExtractionChances = new Dictionary<T, float>(); // Valori dinamici
		fixedChanceFactor = new Dictionary<T, float>(); // Fattore di rettifica
	}

	// Cambia il seme usato per il ramdom di sistema
	public void RandomRenewal( int seed)
	{
		random = new System.Random( seed);
	}

	/// <summary>
	/// Aggiungo un elemento al drawer
	/// </summary>
	/// <param name="item">Elemento</param>
	/// <param name="chance">Probabilità</param>
	/// <param name="factor">Fattore di rettifica</param>
	public void Add( T item, float chance, float factor = 0f)
	{
		items.Add( item);
		itemsExtractionCount.Add( item,0);
		itemsExtractionHistoryCount.Add( item, 0);
		fixedExtractionChances.Add( item, chance);
		dynamicExtractionChances.Add( item, chance);
		// The factor is clamped to [-1, 1], so one redistribution can at most double the extracted
		// item's chance or bring it to zero.
		fixedChanceFactor.Add( item, Mathf.Clamp( factor, -1f, 1f) );

		// Each Add restores every dynamic chance to its fixed value and zeroes the per-cycle
		// counts, so anything set earlier through ModifyChance is lost.
		this.ResetChances(); // inizializzo le possibilità di ogni elemento
	}

	// Resetto le possibilità
	private void ResetChances()
	{
		// se il comportamento non è fisso
		if ( chanceType != ChanceType.Fixed)
		{
			// metto le probabilità dinamiche uguali a quelle fisse
			// e uguagli il contatore delle estrazioni a 0
			foreach ( var item in fixedExtractionChances.Keys)
			{
				dynamicExtractionChances [ item] = fixedExtractionChances [ item];
				itemsExtractionCount[ item] = 0;
			}
		}
	}	
	// Ridistribuisco le probabilità
	private void RedistributeChances(T extracted)
	{
		// se il numero di elementi nel drawer è maggiore di 1
		if ( dynamicExtractionChances.Count > 1)
		{
			// il fattore di modifica della chance
			float sign = fixedChanceFactor[ extracted];
			// valore di modifica della chance
			float value = dynamicExtractionChances[ extracted] * sign;
			// eseguo la correzione (protetta sui valori negativi)
			dynamicExtractionChances[ extracted] = Mathf.Max( 0, dynamicExtractionChances[ extracted] + value);

			// distribuzione correzione per gli altri elementi
			value /= dynamicExtractionChances.Count -1;

			// The clamp at zero means the amount taken from the others can be less than the amount
			// added, so the total is not kept when a chance would go negative.
			foreach ( var item in itemsExtractionCount.Keys)
			{
				if ( !item.Equals( extracted))
				{
					dynamicExtractionChances[ item] = Mathf.Max( 0, dynamicExtractionChances[ item] - value);
				}
			}
		}
	}
	// Verifica se ogni elemento è stato estratto almeno una volta
	private bool AllItemsWasExtracted()
	{
		bool allExtracted = true;

		foreach ( var itemExtractionCount in itemsExtractionCount.Values)
		{
			if ( itemExtractionCount <= 0)
				allExtracted = false;
		}
		return allExtracted;
	}

	private void PostExtraction(T extracted)
	{
		itemsExtractionCount [ extracted]++;
		itemsExtractionHistoryCount[ extracted]++;

		if ( chanceType != ChanceType.Fixed)
		{
			// Only the Dynamic type starts a new cycle once every item has come out; any other
			// non-fixed type keeps redistributing.
			if ( AllItemsWasExtracted() && chanceType == ChanceType.Dynamic )
			{
				ResetChances();
			}
			else
			{
				RedistributeChances( extracted);
			}
		}
	}
	// Metodo che restituisce l'estrazione dal drawer
	// Per la scelta dell'elemento utilizzo dell'elenco delle chiavi
	public T Extract()
	{
		float totalChance = 0;

		foreach ( var item in dynamicExtractionChances.Values)		
			totalChance += item;

		// The draw is a fraction in [0, 1), compared against running sums of the normalised
		// chances, so the chances need not add up to 1 or 100.
		float value = (float)random.NextDouble();
		// If every chance is zero, or rounding leaves the running sum just below the draw, the
		// first item added comes out; an empty drawer throws here.
		T extracted = items [ 0];

		if ( totalChance > 0)
		{
			float itemChance = 0;
			float currentChance = 0;

			// The walk follows dictionary key order, which decides which item sits in which slice
			// of the [0, 1) range.
			foreach ( var item in dynamicExtractionChances.Keys)
			{
				itemChance = dynamicExtractionChances[ item] / totalChance;
				currentChance += itemChance;

				if ( (value - currentChance) <= 0)
				{
					extracted = item;
					break;
				}
			}
		}
		PostExtraction( extracted);
		return extracted;
	}
	// Questo metodo consente di farmi restituire la probabilità di un elemento del drawer
	public float GetChance( T item)
	{
		return dynamicExtractionChances[ item];
	}
	/// <summary>
	/// The new value lasts only until the next reset; Add and a completed Dynamic cycle both put
	/// the fixed chance back.
	/// </summary>
	public void ModifyChance( T item, float chance)
	{
		// nota: se il valore della nuova chance è minore di zero, setto
		// la probabilità dell'elemento corrente a zero
		dynamicExtractionChances[ item] = Mathf.Max( 0, chance);
	}
	/// <summary>
	/// Clears the history counts as well, so extraction totals do not carry over to the next
	/// simulation.
	/// </summary>
	public void Clear()
	{
		items.Clear();
		itemsExtractionCount.Clear();
		itemsExtractionHistoryCount.Clear();
		fixedExtractionChances.Clear();
		dynamicExtractionChances.Clear();
		fixedChanceFactor.Clear();
	}
}
