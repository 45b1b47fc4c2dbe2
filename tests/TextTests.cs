/*
 * Checks that TextManager.GetText fails loudly: an error naming ReadXML before any data is loaded,
 * a MissingFieldException for an unknown id, and an error naming the language when an entry lacks
 * that column.
 */
using System;
using Xunit;

public class TextTests : GameTest
{
	[Fact]
	public void GetTextRaisesItsErrors()
	{
		Assert.Contains("ReadXML", Assert.Throws<NullReferenceException>(() => TextManager.GetText("id_play")).Message);

		TextManager.ReadXML("GameTextXML");
		TextManager.currentLanguage = SuportedLanguages.JA;
		Assert.Equal("プレイ", TextManager.GetText("id_play"));
		Assert.Throws<MissingFieldException>(() => TextManager.GetText("id_nothing"));

		LanguageXMLManager partial = new LanguageXMLManager();
		partial.SavedItems.Add(new LanguageXMLColumns { StringID = "id_only_en", EN = "English only" });
		TextManager.languages = partial;
		Assert.Contains("JA", Assert.Throws<NullReferenceException>(() => TextManager.GetText("id_only_en")).Message);
	}
}
