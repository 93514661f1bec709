/*
 * Fills the main menu, legal notice and connection-required labels with German or English text,
 * and swaps the menu headline sprite to match. Start picks German only when the system language is
 * German and English otherwise, and switchLanguage can be called again later to switch.
 * switchLanguage writes to every reference field without null checks, so an unassigned field
 * throws a NullReferenceException partway through and leaves the labels in mixed languages.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class LocalizationManager : MonoBehaviour {

	/// <summary>
	/// Its sprite is swapped between the two headline sprites below, one per language.
	/// </summary>
	public Image v1MenuHeadlineImage;
	public TextMeshProUGUI v1MenuSignUp;
	public TextMeshProUGUI v1MenuLookWhosComing;
	public TextMeshProUGUI v1MenuReplayIntro;

	public TextMeshProUGUI legalHeader;
	public TextMeshProUGUI legalText1;
	public TextMeshProUGUI ledalHeader2;
	public TextMeshProUGUI legalText2;
	public TextMeshProUGUI legalHeader3;
	public TextMeshProUGUI legalText3;
	public TextMeshProUGUI legalHeader4;
	public TextMeshProUGUI legalText4;

	public TextMeshProUGUI connection_title;
	public TextMeshProUGUI connection_desc;

	/// <summary>
	/// Headline sprites for English and German; the one that matches the chosen language is
	/// assigned to v1MenuHeadlineImage.
	/// </summary>
	public Sprite en_10years;
	public Sprite de_10years;

	void Start () {
		if (Application.systemLanguage == SystemLanguage.German)
			this.switchLanguage (1);
		else
			this.switchLanguage (0);
	}

	/// <summary>
	/// 1 selects German and any other value selects English. Both branches assign the same fourteen
	/// fields, so switching languages leaves no label from the other language behind.
	/// </summary>
	public void switchLanguage (int lang) {

		if (lang == 1) {

			// for V1-Menu
            v1MenuHeadlineImage.sprite = de_10years;
			v1MenuSignUp.text = "Anmelden";
			// This label keeps the English phrase in both languages.
			v1MenuLookWhosComing.text = "Look who's coming";
			v1MenuReplayIntro.text = "Intro erneut ansehen";


            // for LegalMenu
			legalHeader.text = "IMPRESSUM";
			// Verbatim string: the line breaks are kept as written, including the one straight
			// after the opening quote, so the displayed text begins with an empty line.
			legalText1.text = @"
Exzellenzcluster
Kognitive Interaktionstechnologie (DRABERO)
Universität Musterstadt
Postfach 00 00 00
D-00000 Musterstadt
Tel.: +49-000-000-0000
info@cluster.example
www.cluster.example

Der Exzellenzcluster DRABERO (EXC 277) wird als Teil der Exzellenzinitiative von der Deutschen Forschungsgemeinschaft (DFG) im Auftrag von Bund und Ländern gefördert. Träger des EXC 277 ist das Center Cognitive Interaction Technology, eine zentrale wissenschaftliche Einrichtung der Universität Musterstadt.

Koordinator: Prof. Dr. Max Mustermann
Geschäftsführung: Erika Musterfrau
Die Universität Musterstadt ist eine Körperschaft des Öffentlichen Rechts. Sie wird durch den Rektor Prof. Dr.-Ing. Hans Beispiel gesetzlich vertreten.";
			// The leading newline in this header and the next two puts a blank line above each
			// one, setting it apart from the block of text before it.
			ledalHeader2.text = "\nZuständige Aufsichtsbehörde";
			legalText2.text = "Ministerium für Kultur und Wissenschaft des Landes Nordrhein-Westfalen, Völklinger Straße 49, 40221 Düsseldorf\n\nUmsatzsteuer-Identifikationsnummer gemäß § 27 a UStG Umsatzsteuer-Nr.: DE000000000 - Finanzamt Musterstadt Innenstadt";
			legalHeader3.text = "\nRealisierung";
			legalText3.text = "Musterwerk GmbH & Co. KG in Kooperation mit Studio Nordlicht GmbH\nwww.musterwerk.example, www.studio-nordlicht.example";
			legalHeader4.text = "\nHaftungsausschluss";
			legalText4.text = @"Trotz sorgfältiger inhaltlicher Kontrolle übernehmen wir keine Haftung für die Inhalte externer Links. Sie stellen kein Angebot von DRABERO dar. Für den Inhalt der verlinkten Seiten sind ausschließlich deren Betreiber verantwortlich. DRABERO distanziert sich ausdrücklich von den Inhalten und macht sich diese in keiner Weise zu Eigen.

Copyright
Die Urheber - und Nutzungsrechte (Copyright) für Texte, Grafiken, Bilder, Design und Quellcode liegen bei DRABERO. Die Erstellung, Verwendung und Weitergabe von Kopien in elektronischer oder ausgedruckter Form bedarf der Genehmigung.

Technische Umsetzung
Musterwerk GmbH & Co.KG
Beispielstr. 1
00000 Beispielstadt
Fon + 49 0000 0000000
Fax + 49 0000 0000001
E - Mail mail@musterwerk.example
USt.- IdNr.: DE000000001
Handelsregister: Musterwerk GmbH & Co.KG
Amtsgericht Beispielstadt: HRA 0000

Persönlich haftende Gesellschafterin:
Musterwerk Verwaltungs GmbH
Handelsregister: Amtsgericht Beispielstadt, HRB 0000
Geschäftsführer: Max Beispiel";
		


			// for ConnectionRequired Note
			connection_title.text = "Internet Verbindung benötigt";
			// Shown by the connection-required note; only the text is set here, and the note's
			// visibility is handled elsewhere.
			connection_desc.text = "Diese Funktion der App benötigt eine Internetverbindung. Bitte stellen Sie sicher, dass der Flugzeugmodus Ihres Gerätes abgestellt und eine Verbindung mit dem Internet über WLAN oder mobile Netzwerke hergestellt ist.";

		} else {

			// for V1-Menu
			v1MenuHeadlineImage.sprite = en_10years;
			v1MenuSignUp.text = "Sign Up";
			// Same text as in the German branch, so this label does not change between languages.
			v1MenuLookWhosComing.text = "Look who's coming";
			v1MenuReplayIntro.text = "Replay introduction";

            // for LegalMenu
            legalHeader.text = "LEGAL NOTICE";
			// Verbatim string like its German counterpart, so it also starts with an empty line
			// and keeps its line breaks.
			legalText1.text = @"
Cluster of Excellence Cognitive Interaction Technology (DRABERO)
Musterstadt University
Postfach 00 00 00
D - 00000 Musterstadt
Tel.: +49-000-000-0000
Fax: +49-000-000-0001
info@cluster.example
www.cluster-university.example or
www.cluster.example

DRABERO is a central academic institute of Musterstadt University. Musterstadt University is a public corporation. It is officially represented by the Rektor Prof. Dr. Hans Beispiel.";
			ledalHeader2.text = "\nResponsible Supervisory Authorities";
			legalText2.text = "Ministry of Culture and Science of North Rhine-Westphalia, Völklinger Straße 49, 40221 Düsseldorf, Germany\n\nValue - added tax identification number pursuant to § 27a, VAT ID: DE000000000 - Finanzamt[Tax Office], Musterstadt Innenstadt";
			legalHeader3.text = "\nRealization";
			// The two trailing newlines add space below this block before the next header.
			legalText3.text = "Studio Nordlicht GmbH \nwww.studio-nordlicht.example\n\n";


            legalHeader4.text = "\nLiability disclaimer";
			legalText4.text = @"Although we take great care to control their content, we accept no liability for external links. They are not a provision of DRABERO. The sole responsibility for the content of third-party pages lies with their respective operators. DRABERO dissociates itself explicitly from the content of third-party pages and accepts no liability whatsoever for the content provided.

Copyright
Die Urheber - und Nutzungsrechte (Copyright) für Texte, Grafiken, Bilder, Design und Quellcode liegen bei DRABERO. Die Erstellung, Verwendung und Weitergabe von Kopien in elektronischer oder ausgedruckter Form bedarf der Genehmigung.

Technische Umsetzung
Musterwerk GmbH & Co.KG
Beispielstr. 1
00000 Beispielstadt
Fon + 49 0000 0000000
Fax + 49 0000 0000001
E - Mail mail@musterwerk.example
USt.- IdNr.: DE000000001
Handelsregister: Musterwerk GmbH & Co.KG
Amtsgericht Beispielstadt: HRA 0000

Persönlich haftende Gesellschafterin:
Musterwerk Verwaltungs GmbH
Handelsregister: Amtsgericht Beispielstadt, HRB 0000
Geschäftsführer: Max Beispiel";
			
			// for ConnectionRequired Note
			connection_title.text = "Internet connection required";
			connection_desc.text = "This function requires your device to be connected to the internet. Please make sure the airplane mode of your device is turned off and either a WiFi or mobile connection is established.";
		}
	}

}
