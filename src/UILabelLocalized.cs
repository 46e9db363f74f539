using System;
using UnityEngine;

[AddComponentMenu("NGUI/UI/LabelLocalized")]
public class UILabelLocalized : UILabel {
	
	[SerializeField]
	public string dictionaryKey;
	
	[SerializeField]
	public bool upperCase;
	
	/// <summary>
	/// In play mode, replaces the label text with the localized value before NGUI's Awake runs, so
	/// the first draw is already localized.
	/// </summary>
	private void Awake() {
		// memorizzo il testo della label nel campo label per la prima volta
		if (Application.isPlaying && LanguageLabelManager.Instance()!=null) 
		{
			string localized = getLocalizedText();
			// An empty result keeps the text set in the editor.
			if (!localized.Equals(string.Empty)) text = localized;
		}
		base.Awake();
	}
	private void OnDestroy() {
		dictionaryKey = null;
		RemoveFromPanel();
	}
	/// <summary>
	/// Imposta la chiave per leggere il valore a cui ci si deve riferire nel dizionario.
	/// </summary>
	/// <param name='nKey'>N key.</param>
	public void setKey(string nKey) {
		dictionaryKey = nKey;
		UpdateText();
	}
	/// <summary>
	/// Imposta l'uso delle maiuscole per quanto riguarda la label
	/// </summary>
	/// <param name='nUpperCase'>True maiuscole, false testo invariato</param>
	public void setUpperCase(bool nUpperCase) {
		upperCase = nUpperCase;
		UpdateText();
	}
	/// <summary>
	/// Aggiorna il testo nella label sulla base della chiave localizzata
	/// </summary>
	public void UpdateText() {
		text = getLocalizedText();
	}
	/// <summary>
	/// Restituisce il testo localizzato della label sulla base della chiave
	/// </summary>
	private string getLocalizedText() {
		// Falls back to the current label text when there is no key or no translation, so the
		// label is never blanked by a missing entry.
		string localized = null;
		if (dictionaryKey != null) 
		{
			localized = LanguageLabelManager.Instance().GetText(dictionaryKey);
		}
		if (localized == null || localized.Equals (string.Empty))
		{
			localized = text;
		}
		// A null result is returned as is and never uppercased.
		if (upperCase && localized!=null)	localized = localized.ToUpper();
		return localized;
	}
}
