/// <summary>
/// Fourteen language codes, valued 0 for EN through 13 for AR.
/// </summary>
public enum SuportedLanguages {
	EN,
	FR,
	ES,
	DE,
	IT,
	RU,
	JA,
	KO,
	ZH,
	SV,
	TH,
	PL,
	PT,
	AR
}
