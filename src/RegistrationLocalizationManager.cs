/*
 * Translates the registration form and avatar designer screens into German or English, writes
 * language-specific labels into the input fields, and fills a multi-select topics dropdown from a
 * text asset with one option per line. Start sets the language before it builds the dropdown,
 * because SetDropDownChoices shows focusDefaultText and switchLanguage is what sets that value.
 * getLanguage lets other code read the language chosen last.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System.Linq;
using System;

public class RegistrationLocalizationManager : MonoBehaviour {

	/// <summary>
	/// 1 means German and any other value means English, as last passed to switchLanguage. It is 0
	/// until Start runs.
	/// </summary>
	private int language;
	/// <summary>
	/// Static label pairs written directly into the input fields as their text; required fields are
	/// marked with an asterisk.
	/// </summary>
	public static string title_de = "Titel";
	public static string title_en = "Title";
	public static string name_de = "Vorname*";
	public static string name_en = "Name*";
	public static string surname_de = "Nachname*";
	public static string surname_en = "Surname*";
	public static string org_de = "Organisation / Firma";
	public static string org_en = "Organization / Company";
	public static string mail_de = "E-Mail*";
	public static string mail_en = "E-Mail*";
	public static string focus_de = "Meine Themenschwerpunkte";
	public static string focus_en = "My Main Topics";
	public static string drabero_de = "DRABERO ist für mich...";
	public static string drabero_en = "DRABERO means to me...";

	public TextMeshProUGUI regis_head;
	public TextMeshProUGUI regis_disc;
	public TextMeshProUGUI regis_formtitle;
	public TextMeshProUGUI regis_asteriskdisc;
	public TextMeshProUGUI regis_datadisc;
	public TextMeshProUGUI regis_wrongInputdisc;
	public TextMeshProUGUI regis_accompaniedby;
	public TextMeshProUGUI regis_alumni;
	public TextMeshProUGUI regis_backbuttonText;
	public TextMeshProUGUI regis_nextbuttonText;
	public TextMeshProUGUI avdes_head;
	public TextMeshProUGUI avdes_disc;
	public TextMeshProUGUI avdes_sendtoagree;
	public TextMeshProUGUI avdes_backbutton;
	public TextMeshProUGUI avdes_donebutton;

	public TMP_InputField title;
	public TMP_InputField surname;
	public TMP_InputField firstname;
	public TMP_InputField email;
	public TMP_InputField company;
	public TMP_InputField draberoMeans;
	/// <summary>
	/// Shown as the dropdown's selection text while no topic is picked. Set only by switchLanguage.
	/// </summary>
	private string focusDefaultText;


    [Header("Dropdown Main Topics")]
    public Text mainTopics_selectionText;
    public Occult.UI.MultiSelectDropdown mainTopics;
    public TextAsset mainTopicsTagList;

    void Start () {

		if (Application.systemLanguage == SystemLanguage.German)
			this.switchLanguage (1);
		else
			this.switchLanguage (0);

        // Must come after switchLanguage; before that call focusDefaultText is still null.
        SetDropDownChoices();
	}

	public void switchLanguage (int lang) {

		this.language = lang;

		// 1 selects German and any other value English. Both branches assign the same labels and
		// fields.
		if (lang == 1) {
			regis_head.text = "ANMELDUNG";
			regis_disc.text = "Hiermit melden Sie Ihre Teilnahme an der Jubiläumsfeier \"10 Jahre DRABERO\" am 9. März 2018 um 16 Uhr (Einlass 15 Uhr) im DRABERO-Gebäude auf dem Campus Nord in Musterstadt an.\n\nAnschließend können Sie einen Avatar erstellen um sich in der DRABERO App in der Funktion \"Look who's coming\" als Gast zu präsentieren. Die kostenlose App ist ab dem 6.Februar 2018 für Android und iOS verfügbar.";
			regis_formtitle.text = "Ihre Angaben";
			regis_asteriskdisc.text = "Die mit * gekennzeichneten Felder sind Pflichtfelder.";
			regis_datadisc.text = "Andere Teilnehmer dürfen meine Angaben sehen (die E-Mail-Adresse wird nicht angezeigt).";
			regis_wrongInputdisc.text = "Ein oder mehrere Felder sind fehlerhaft. Bitte überprüfen Sie Ihre Angaben und versuchen Sie es erneut.";
			regis_accompaniedby.text = "Ich komme mit einer Begleitperson. Ihr Name lautet:";
			regis_alumni.text = "Ich bin ein Alumnus oder Alumna und nehme am Alumni-Lunch am 9. März um 13 Uhr teil.";
			regis_backbuttonText.text = "abbrechen";
			regis_nextbuttonText.text = "weiter";

			// These assignments replace whatever the user has typed, so switching language after
			// input resets the form fields to their labels.
			title.text = title_de;
			firstname.text = name_de;
			surname.text = surname_de;
			email.text = mail_de;
			company.text = org_de;
			// Only the stored default changes here. The visible dropdown text picks it up on the
			// next SetDropDownChoices call or when the selection becomes empty.
			focusDefaultText = focus_de;
			draberoMeans.text = drabero_de;

			avdes_head.text = "AVATAR DESIGNER";
			avdes_disc.text = "Erstellen Sie Ihren eigenen Avatar, der in der \"Look who's coming\"-Funktion ergänzt wird.";
			avdes_sendtoagree.text = "Mit dem Absenden der Anmeldung akzeptieren Sie die Datenschutzerklärung.";
			avdes_backbutton.text = "zurück";
			avdes_donebutton.text = "fertig";
		} else {
			regis_head.text = "REGISTRATION";
			regis_disc.text = "You are registering to participate in the “10 Years of DRABERO” anniversary celebration on 9 March 2018 at 4pm (admission starts at 3pm) in the DRABERO Building, located on Musterstadt University’s North Campus.\n\nFollowing registration, you can create an avatar to present yourself as a guest with the “Look Who’s Coming” function of the DRABERO App.The free app is available on iOS and Android as of 6 February 2018.";
			regis_formtitle.text = "Your Information";
			regis_asteriskdisc.text = "The fields marked with * are mandatory.";
			regis_datadisc.text = "Other guests may see this personal information (e-mail excluded).";
			regis_wrongInputdisc.text = "One or more fields aren't filled out properly. Please enter your data correctly and try again.";
			regis_accompaniedby.text = "I will be accompanied by one other person. The name is:";
			regis_alumni.text = "I am an Alumnus or Alumna and will join the Alumni lunch on 9 March at 1pm.";
			regis_backbuttonText.text = "cancel";
			regis_nextbuttonText.text = "next";

			title.text = title_en;
			firstname.text = name_en;
			surname.text = surname_en;
			email.text = mail_en;
			company.text = org_en;
			focusDefaultText = focus_en;
			draberoMeans.text = drabero_en;

			avdes_head.text = "AVATAR DESIGNER";
			avdes_disc.text = "Create your own avatar that will be added to the \"Look who's coming\"-function.";
			avdes_sendtoagree.text = "By sending your registration you agree to the data privacy statement.";
			avdes_backbutton.text = "back";
			avdes_donebutton.text = "done";
		}
	}

	public int getLanguage ()
	{
		return this.language;
	}

	public void SetDropDownChoices()
    {
        // Clearing first keeps a repeat call from doubling the option list.
        mainTopics.options.Clear();
        mainTopics_selectionText.text = focusDefaultText;

        string textLines = mainTopicsTagList.ToString();
        // Splits on Environment.NewLine and keeps empty entries, so a blank line, including a
        // trailing newline at the end of the file, becomes an option with empty text.
        var tagList = textLines.Split(new[] { Environment.NewLine }, StringSplitOptions.None).ToList();
        var optionDataList = new List<Occult.UI.MultiSelectDropdown.OptionData>();
        foreach (var tag in tagList)
        {
            optionDataList.Add(new Occult.UI.MultiSelectDropdown.OptionData(tag));
        }
        mainTopics.options.AddRange(optionDataList);

        mainTopics.onValueChanged.AddListener(delegate { UpdateDropDownSelectionText(); });
    }

    public void UpdateDropDownSelectionText()
    {
        var options = mainTopics.options;
        var value = mainTopics.value;

        // With nothing selected, the label falls back to the language's default prompt.
        if (value.Count == 0)
        {
            mainTopics_selectionText.text = focusDefaultText;
        }
        else
        {
            string text = string.Empty;

            for (int i = 0; i < value.Count; i++)
            {
                // Entries in value are treated as one-based: an entry of 3 reads options[2].
                var item = options[value[i] - 1];
                // The separator goes before every item except the first, so picking "A" and then
                // "B" shows "A | B".
                if (i > 0) text += " | ";

                text += item.text;
            }

            mainTopics_selectionText.text = text;
        }
	}
}
