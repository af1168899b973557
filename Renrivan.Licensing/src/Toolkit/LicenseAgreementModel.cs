/*
 * Supplies the license-agreement step with its text and keeps its Agreed flag in line with the
 * user's AgreedLicense choice. Init needs ViewModel to be set first. It subscribes a change
 * handler to the view model, fills LicenseText with the built-in German terms and clears Agreed.
 * The terms come from LicenseTextInRichTextBox, which passes a literal through ParseText.
 * ParseText rewraps each <block>...</block> body into tab-indented lines of at most 70 characters
 * and leaves text outside the tags as typed. After Init, every notification raised through the
 * view model's PropertyChanged runs ViewModel_PropertyChanged, which copies AgreedLicense into
 * Agreed.
 */
using System;
using System.Windows.Forms;
 
namespace Renrivan.Licensing.Toolkit
{
	/// <summary>
	/// Holds no state of its own besides ViewModel; every result is written into that view model
	/// rather than returned.
	/// </summary>
	public class LicenseAgreementModel : ILicenseAgreementModel 
	{		
		/// <summary>
		/// Must be assigned before Init is called; Init and the change handler dereference it
		/// without a null check, so an unset value throws NullReferenceException.
		/// </summary>
		public LicenseAgreementViewModel ViewModel { get; set; }

		/// <summary>
		/// Can be called more than once: the handler is removed before it is added, and the text
		/// and the Agreed flag are set again on each call.
		/// </summary>
		public void Init()
		{		
			// Removing a handler that is not attached is a no-op, and delegates over the same
			// instance method on the same object compare equal, so this detach plus the attach
			// below keeps exactly one subscription however many times Init runs; without it each
			// extra Init would add another copy and the handler would run once per copy.
			ViewModel.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(ViewModel_PropertyChanged);
			
			// Attached before the assignments below, so if setting those properties raises
			// PropertyChanged, the handler already runs for them.
			ViewModel.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(ViewModel_PropertyChanged);			
			
            // Rebuilt on every Init; ParseText works on a fresh copy of the literal each time, so
            // every call yields the same text.
            ViewModel.LicenseText = LicenseTextInRichTextBox();
			// Set after the handler is attached: if the LicenseText assignment above raised a
			// notification, the handler may have copied AgreedLicense into Agreed, and this line
			// forces the flag back to false afterwards.
			ViewModel.Agreed = false;			
		}

        public void Apply()
        {
        }


        /// <summary>
        /// Ignores e.PropertyName, so a notification for any property, including LicenseText or
        /// Agreed itself, copies AgreedLicense into Agreed again; the result depends only on
        /// AgreedLicense, true giving true and false giving false.
        /// </summary>
        private void ViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (ViewModel.AgreedLicense)
            {
                ViewModel.Agreed = true;
            }
            else
            {
                ViewModel.Agreed = false;
            }
        }

        /// <summary>
        /// Builds the agreement text by running the clause literal below through ParseText and
        /// returns the wrapped result.
        /// </summary>
        private string LicenseTextInRichTextBox()
        {
             // Verbatim literal, so its source line breaks are part of the string and it begins
             // with a line break right after the opening quote. Headings, clause numbers and
             // bullet marks sit outside the tags and pass through unchanged. Each clause body sits
             // inside one <block>...</block> pair on a single source line, and that pair is the
             // unit ParseText rewraps. Tags must come in order without nesting.
             string LicenseTermsForRichTextBox = @"
1. GELTUNGSBEREICH UND VERTRAGSGEGENSTAND

1.1. <block>Die Bestimmungen dieses Lizenzvertrags gelten zusätzlich zu den Allgemeinen Geschäftsbedingungen der RENRIVAN productivity solutions GmbH beziehungsweise, im Fall des Abschlusses dieses Lizenzvertrags über eine Webshop-Plattform von RENRIVAN, den Allgemeinen Geschäftsbedingungen für den Webshop der RENRIVAN productivity solutions GmbH.</block>
1.2. <block>Im Fall eines Widerspruchs zwischen Bestimmungen dieses Lizenzvertrags und den genannten Allgemeinen Geschäftsbedingungen gehen die Bestimmungen dieses Lizenzvertrags vor. </block>
1.3. <block>Vertragsgegenstand ist der Erwerb einer nicht exklusiven Nutzungsbewilligung (Lizenz) an einem Software-Produkt (Add-On zu Microsoft SharePoint und SharePoint Online basierenden Technologien; nachstehend „Software“) von RENRIVAN und der dazugehörenden Bedienungs- und Installationsanleitung. </block>
1.4. <block>Die Software und die Installationsanleitung werden auf der zur Webshop–Plattform von RENRIVAN gehörenden Download-Site zum Download durch den Lizenznehmer bereitgestellt. Die Bedienungsanleitung für die Software kann über die Download-Site heruntergeladen werden. Der Aktivierungsschlüssel für die Software wird mit dem Link zur Download-Site übermittelt (siehe Punkt 2.1). Der Lizenznehmer ist dafür verantwortlich, sich durch Download selbst – in Übereinstimmung mit der gewählten Lizenzform (siehe Punkt 3.1.) - eine Kopie bzw. Kopien der Software anzufertigen. Weiters besteht die Möglichkeit zum Download einer Kopie der Installationsanleitung für die Software. </block>
1.5. <block>Dieser Lizenzvertrag gilt nicht für allfällige Supportleistungen und Software Assurance Leistungen, die RENRIVAN gegenüber dem Lizenznehmer im Hinblick auf die Software erbringt. Derartige Leistungen unterliegen ausschließlich einem gesondert abzuschließenden Supportvertrag oder Software Assurance Vertrag </block>
1.6. <block>Allfällige allgemeine Geschäftsbedingungen, Einkaufsbedingungen oder andere standardisierte Vertragsklauseln des Lizenznehmers werden nicht Vertragsinhalt und zwar auch dann nicht, wenn sie RENRIVAN mitgeteilt wurden und von RENRIVAN unwidersprochen bleiben.</block>
1.7. <block>Die Software wird entweder in Form einer SharePoint Farm Solution oder SharePoint Sandboxed Solution/User Solution oder als SharePoint Template geliefert. Der Source-Code ist nicht Teil des Vertragsgegenstands. Für SharePoint 2013 basierende Farmen und Office 365 ist es auch möglich, dass die Lösung als App für SharePoint geliefert wird.</block>

2. AKTIVIERUNG DER LIZENZ

2.1. <block>Nach Annahme der Bestellung durch RENRIVAN erhält der Lizenznehmer per E-Mail den Aktivierungsschlüssel für die Software samt Link zur Download-Site von RENRIVAN. Die Bedienungsanleitung für die Software kann über die Download-Site heruntergeladen werden. Der Lizenznehmer implementiert die Software auf seinem System durch Download. Zusätzlich besteht die Möglichkeit zum Download einer Kopie der Installationsanleitung für die Software. </block>
2.2. <block>Im Zuge dieses Vorgangs werden folgende Informationen an RENRIVAN übermittelt: </block>
• <block>bei Farmlizenz Name der Farm (String, „DisplayName“ in der API), ID der Zentraladministration (GUID, „ID“ in der API) bei SharePoint 2007, SID des primären Service Accounts (Binary, “DefaultServiceAccount” in der API) bei SharePoint 2010 sowie SharePoint 2013, ID der Farm (GUID, „ID“ in der API) </block>
• <block>bei Serverlizenz Namen des Servers (String, „DisplayName“ in der API), ID der Zentraladministration (GUID, „ID“ in der API) bei SharePoint 2007, SID des primären Service Accounts (Binary, “DefaultServiceAccount” in der API) bei SharePoint 2010 sowie SharePoint 2013, ID der Farm (GUID, „ID“ in der API), IDs der Server (GUID, „ID“ in der API) </block>
• <block>bei Webapplikationslizenz (Web Application License) Namen der Webapplikation ( String, „DisplayName“ in der API), ID der Zentraladministration (GUID, „ID“ in der API) bei SharePoint 2007, SID des primären Service Accounts (Binary, “DefaultServiceAccount” in der API) bei SharePoint 2010 sowie SharePoint 2013, ID der Farm (GUID, „ID“ in der API), IDs der Webapplikationen (GUID, „ID“ in der API)</block>
• <block>bei Websitesammlungslizenz (Site Collection License) Namen der Websitesammlung (String, „Title“ in der API), ID der Zentraladministration (GUID, „ID“ in der API) bei SharePoint 2007, SID des primären Service Accounts (Binary, “DefaultServiceAccount” in der API) bei SharePoint 2010 sowie SharePoint 2013, ID der Farm (GUID, „ID“ in der API), ID der Webapplikation (GUID, „ID“ in der API), IDs der Websitesammlungen (GUID, „ID“ in der API)</block>
• <block>bei Websitesammlungslizenz (Site Collection License) (Sandboxed Solution/User Solution für Office 365/SharePoint 2010/SharePoint 2013) Urls der Websitesammlungen (String, „Url“ in der API), IDS der Websitesammlungen (GUID, „ID“ in der API). </block>
 <block>Falls sich die SID des primären Service Accounts ändert kann die Software nicht mehr verwendet werden. Der Lizenznehmer muss in diesem Fall RENRIVAN kontaktieren, damit die Software wieder aktiviert werden kann. </block>

3. LIZENZUMFANG UND WEITERGABE AN DRITTE

3.1. <block>Mit Bezahlung des vereinbarten Preises erwirbt der Lizenznehmer das nicht ausschließliche, nicht übertragbare und nicht unterlizenzierbare Recht, die Software gemäß den Bestimmungen dieses Lizenzvertrags zu installieren und zu nutzen und zwar:</block>
(a) <block>Im Fall einer Farmlizenz auf einer offenen Zahl von SharePoint Servern, die zur selben SharePoint Farm des Lizenznehmers gehören</block>
(b) <block>Im Fall einer Serverlizenz auf einem SharePoint Server des Lizenznehmers, wobei für jeden SharePoint Server der Farm eine Lizenz zu erwerben ist</block>
(c) <block>Im Fall einer Webapplikationslizenz (Web Application License) in einer Webapplikation einer SharePoint Farm des Lizenznehmers, unabhängig von der Zahl der SharePoint Server in der SharePoint Farm des Lizenznehmers</block>
(d) <block>Im Fall einer Websitesammlungslizenz (Site Collection License) in einer Websitesammlung einer SharePoint Farm des Lizenznehmers, unabhängig von der Zahl der SharePoint Server in der SharePoint Farm des Lizenznehmers Klargestellt wird, dass Nutzungsrechte an Microsoft-Produkten nicht Gegenstand dieses Lizenzvertrags sind. </block>
3.2. <block>Der Lizenznehmer ist nur zur Nutzung der Software zum eigenen unternehmensinternen Gebrauch berechtigt. Eine Nutzung der Software für Zwecke Dritter, etwa im Rahmen einer EDV-Dienstleistung oder in einem Rechenzentrum, auf das Dritte Zugriff haben, oder ihre sonstige Zurverfügungstellung oder Weitergabe an Dritte ist nicht gestattet. </block>

4. GRENZEN DER NUTZUNG

4.1. <block>Eine Vervielfältigung und Bearbeitung der Software bzw. die Dekompilierung ihres Maschinencodes ist dem Lizenznehmer nur in den gesetzlich zwingend vorgesehenen Fällen der §§ 40d und 40e UrhG gestattet. Der Lizenznehmer wird RENRIVAN von einem solchen Bedarf nach Bearbeitung oder Dekompilierung unverzüglich schriftlich informieren und RENRIVAN mit der Durchführung der erforderlichen Arbeiten gegen Bezahlung eines angemessenen Entgelts beauftragen. Eine Durchführung durch den Lizenznehmer selbst ist erst zulässig, wenn RENRIVAN den Auftrag nicht binnen zwei Wochen zu angemessenen Bedingungen annimmt. </block>
4.2. <block>Der Lizenznehmer hat das Recht, eine Sicherungskopie der Software herzustellen. Die Sicherungskopie ist deutlich als solche zu kennzeichnen. </block>
4.3. <block>Die Vervielfältigung und Weitergabe der Bedienungs- und Installationsanleitung ist unzulässig. </block>

5. LIZENZGEBÜHR

5.1. <block>Die Lizenzgebühr wird nach Vertragsabschluss in Rechnung gestellt. Alle angegebenen Preise verstehen sich in Euro. </block>
5.2. <block>Rechnungen sind nach Erhalt sofort und ohne Skontoabzug zur Zahlung fällig. </block>
5.3. <block>Bei Zahlungsverzug richten sich Verzugszinsen nach den jeweils geltenden gesetzlichen Bestimmungen. Neben Verzugszinsen sind RENRIVAN die entstehenden Kosten außergerichtlicher Betreibungs- und Einbringungsmaßnahmen, soweit sie zur zweckentsprechenden Rechtsverfolgung notwendig und angemessen sind, zu ersetzen.</block>
5.4. <block>Die Aufrechnung mit Forderungen des Lizenznehmers gegen Forderungen von RENRIVAN ist ausgeschlossen, ausgenommen die Forderung des Lizenznehmers ist gerichtlich festgestellt oder von RENRIVAN anerkannt. Dies gilt nicht gegenüber Konsumenten im Sinne des KSchG.</block>

6. OBHUTSPFLICHTEN

6.1. <block>Der Lizenznehmer wird die Software und die Bedienungs- und Installationsanleitung sowie alle Kopien hiervon sicher aufbewahren und alle notwendigen Vorkehrungen treffen, um diese gegen missbräuchliche Nutzung zu sichern. </block>
6.2. <block>Sämtliche Immaterialgüterrechte an der Software sowie an den in der Bedienungs- und Installationsanleitung enthaltenen Informationen stehen RENRIVAN zu. Dem Lizenznehmer ist es untersagt, Markenzeichen, Urheberrechtsvermerke, Seriennummern, Kontrollzeichen und sonstige Identifikationsmerkmale auf einem Datenträger, der Bedienungs- und Installationsanleitung, der Software und auf allfälligen Kopien hiervon zu entfernen, abzuändern oder zu manipulieren.</block>

7. UNTERSUCHUNGS- UND RÜGEPFLICHT, GEWÄHRLEISTUNG, SCHADENERSATZ

7.1. <block>Der Lizenznehmer verpflichtet sich, die Software, die Bedienungs- und Installationsanleitung nach abgeschlossenem Download binnen fünf Werktagen im Sinne des § 377 UGB auf Funktionsfähigkeit und Vollständigkeit zu überprüfen. Soweit im Rahmen dieser Überprüfung Mängel festgestellt werden ist der Lizenznehmer verpflichtet RENRIVAN binnen weiterer fünf Werktage eine Mängelanzeige, unter genauer Spezifizierung der festgestellten Mängel und unter Verwendung des auf der Webshop-Plattform von RENRIVAN vorgegebenen Webformulars, zu übermitteln. Bei Nichtverfügbarkeit dieser Plattform genügt eine Anzeige mittels des auf der Webseite von RENRIVAN vorgesehenen Webformulars oder eine schriftliche Mängelanzeige. Mängel, die im Rahmen der beschriebenen Untersuchung nicht feststellbar sind, müssen innerhalb von fünf Werktagen nach Entdeckung in der vorstehend dargelegten Form angezeigt werden. Samstage zählen nicht als Werktage. Im Übrigen gelten die Bestimmungen des § 377 UGB</block>
7.2. <block>Ist die Software bzw. die Bedienungs- und Installationsanleitung mangelhaft, ist RENRIVAN nach allgemeinen Gewährleistungsregeln zur Verbesserung oder zum Austausch berechtigt. Ist die Verbesserung oder der Austausch unmöglich oder für RENRIVAN mit einem unverhältnismäßig hohem Aufwand verbunden, hat der Lizenznehmer das Recht auf Preisminderung oder, wenn der Mangel nicht geringfügig ist, das Recht auf Wandlung. </block>
7.3. <block>Die Gewährleistungsfrist beträgt 6 (sechs) Monate. Sämtliche Anzeigen von Gewährleistungsfällen haben unter genauer Spezifizierung der festgestellten Mängel und unter Verwendung des auf der Webshop-Plattform von RENRIVAN vorgegebenen Webformulars bzw. unter Verwendung des auf der RENRIVAN Website vorgegebenen Webformulars zu erfolgen. Bei Nichtverfügbarkeit dieser Plattformen genügt eine schriftliche Anzeige. </block>
7.4. <block>Die gesetzliche Vermutung des § 924, zweiter Satz ABGB wird ausgeschlossen. </block>
7.5. <block>Gegenüber Verbrauchern im Sinn des KSchG gelten die gesetzlichen Gewährleistungsvorschriften der §§ 922 bis 933 ABGB. </block>
7.6. <block>Die Haftung von RENRIVAN aus Schadenersatz ist betragsmäßig mit der Höhe des für die Software vereinbarten Preises begrenzt. Jedenfalls ausgeschlossen ist eine Schadenersatzhaftung für Mangelfolgeschäden einschließlich entgangenen Gewinns. Diese Einschränkungen gelten nicht für den Fall von vorsätzlicher oder grob fahrlässiger Schadenszufügung sowie für Schäden an Personen. Die Verjährungsfrist für Schadenersatzansprüche beträgt ein Jahr. </block>
7.7. <block>Bei der Software handelt es sich um ein Add-On zu Microsoft-Produkten, das ohne die entsprechenden, für die Software in der jeweiligen Produktbeschreibung angegebenen Systemvoraussetzungen, die der Lizenznehmer gemäß den jeweiligen Herstellerangaben bzw. Richtlinien implementiert haben muss, nicht lauffähig ist. RENRIVAN übernimmt keine Verantwortung für allfällige Fehler in und von Microsoft-Produkten selbst. </block>
7.8. <block>Vor Implementierung der Software hat der Lizenznehmer eine Sicherung seiner gesamten Systemumgebung (Backup) vorzunehmen, die es ihm ermöglicht, diese so wie vor Implementierung wiederherzustellen. RENRIVAN übernimmt keine Verantwortung für Nachteile, die dem Lizenznehmer aus der Unterlassung einer solchen Sicherung entstehen. </block>
7.9. <block>RENRIVAN übernimmt darüber hinaus keine Verantwortung dafür, dass die Software beim Lizenznehmer im Zusammenhang mit Drittsoftware und Hardware (ausgenommen sind jeweils die in der jeweiligen Produktbeschreibung angegebenen Microsoft-Produkte bzw. Systemvoraussetzungen) einsetzbar bzw. funktionsfähig ist. </block>

8. VERNICHTUNG DER SOFTWARE

8.1. <block>Im Falle der Unwirksamkeit des Lizenzvertrages oder seiner Auflösung, aus welchem Rechtsgrund immer, ist der Lizenznehmer verpflichtet, jede weitere Nutzung der Software zu unterlassen und sämtliche Kopien der Software sowie der Bedienungs- und Installationsanleitung unverzüglich zu löschen bzw. zu vernichten. </block>

9. ERFÜLLUNGSORT

9.1. <block>Erfüllungsort für sämtliche Leistungen ist der Geschäftssitz von RENRIVAN in Wien.</block>

10. SALVATORISCHE KLAUSEL, SCHRIFTFORMVORBEHALT

10.1. <block>Mündliche Nebenabreden bestehen nicht. Sollten einzelne Bestimmungen dieses Lizenzvertrags unwirksam sein oder werden, bleiben die restlichen Bestimmungen aufrecht. An Stelle einer unwirksamen Bestimmung gilt eine Wirksame als vereinbart, die der Unwirksamen nach deren Sinn und Zweck rechtlich und wirtschaftlich am nächsten kommt.</block>
10.2. <block>Änderungen und/oder Ergänzungen dieses Lizenzvertrags bedürfen zu ihrer Wirksamkeit der Schriftform.</block>

11. GEBÜHREN

11.1. <block>Allfällige Rechtsgeschäftsgebühren werden vom Lizenznehmer getragen.</block>

12. ANWENDBARES RECHT, GERICHTSSTAND

12.1. <block>Es gilt österreichisches Recht unter Ausschluss seiner Kollisionsnormen (IPRG, Rom I – VO) und der Bestimmungen des Übereinkommens der Vereinten Nationen über Verträge über den Internationalen Warenkauf (UN-Kaufrecht).</block>
12.2. <block>Ausschließlicher Gerichtsstand für alle Streitigkeiten, die sich aus diesem Lizenzvertrag ergeben oder auf dessen Verletzung, Auflösung oder Nichtigkeit beziehen ist das sachlich zuständige Gericht für Wien Innere Stadt. RENRIVAN behält sich das Recht vor, den Lizenznehmer auch an dessen allgemeinen Gerichtsstand zu klagen. Für Klagen gegen Verbraucher im Sinne des KSchG ist jenes Gericht zuständig, in dessen Sprengel der Wohnsitz, der gewöhnliche Aufenthalt oder der Ort der Beschäftigung des Lizenznehmers liegt.</block>";
            // For example, the text after "1.1. " becomes a tab, a first line of up to 70
            // characters and a '\n', then further tab-prefixed lines; the literal's own line break
            // follows, leaving an empty line before the next clause.
            LicenseTermsForRichTextBox = ParseText(LicenseTermsForRichTextBox);
            return LicenseTermsForRichTextBox;
       }

        /// <summary>
        /// Rewraps each &lt;block&gt;...&lt;/block&gt; section of text, working on the first
        /// remaining pair in each round until no &lt;block&gt; is left; everything outside the tags
        /// passes through unchanged. Each body is cut into chunks of at most 70 characters, broken
        /// at the last space where one exists, and each chunk is written as a tab, the chunk and a
        /// '\n'. The tags themselves are removed.
        /// </summary>
        private string ParseText(string text)
        {
            // Working copy; strings are immutable, so each Remove and Insert below yields a new
            // string that is stored back here.
            string parsedString = text;
            // Width of a wrapped chunk, not counting the leading tab; a run of 70 characters with
            // no space in it is emitted whole, so a longer word is split at exactly 70.
            int maxCharactersPerLine = 70;

            // Their Length values are used to skip past the opening tag when cutting out the body
            // and to size the whole tagged span when removing it.
            string startIndicator = "<block>";
            string endIndicator = "</block>";

            // Both searches start from the beginning of the string, so endIndex is the first
            // </block> anywhere; pairing is correct only while tags come in order and do not nest.
            // A <block> without a later </block> leaves endIndex at -1 or before startIndex, and
            // the Substring below then throws ArgumentOutOfRangeException.
            int startIndex = parsedString.IndexOf(startIndicator);
            int endIndex = parsedString.IndexOf(endIndicator);
            // Each round removes one opening and one closing tag, so with paired tags the loop
            // runs once per block.
            while (startIndex != -1)
            {
                // Takes only the text between the tags. Example: with <block> at index 10 the body
                // starts at 17, and with </block> at index 50 the length is 50 - 10 - 7 = 33,
                // covering indexes 17 to 49.
                string blockString = parsedString.Substring(startIndex + startIndicator.Length, ((endIndex - startIndex) - startIndicator.Length));
                // Collects the wrapped lines for this block; an empty body leaves it empty, so the
                // tags are simply deleted.
                string finalText = "";

                // Runs until the whole body has been emitted; each round removes the emitted chunk
                // and the spaces that follow it.
                while (blockString.Length != 0)
                {
                    // take at most maxCharactersPerLine characters for the next line
                    string lineToInsert = blockString.Substring(0, Math.Min(maxCharactersPerLine, blockString.Length));
                    // Only the last space counts, so the line keeps as many whole words as fit;
                    // tabs and line breaks inside a body are not used as break points.
                    int lastIndexOfWhitespaceInTheLine = lineToInsert.LastIndexOf(" ");

                    // exclude words in a line to be inserted if text is to long for one line
                    if (lastIndexOfWhitespaceInTheLine != -1 && lineToInsert.Length == maxCharactersPerLine)
                    { 
                         // Applied only when the chunk is full length, since a shorter chunk is
                         // the end of the body and is kept whole. Example: if the first 70
                         // characters end mid-word and their last space is at index 64, the line
                         // keeps indexes 0 to 63, and the space and the partial word go to the
                         // next round. A final remainder of exactly 70 characters is cut back the
                         // same way.
                         lineToInsert = lineToInsert.Remove(lastIndexOfWhitespaceInTheLine, (lineToInsert.Length - lastIndexOfWhitespaceInTheLine));
                    }

                    //Adding extra tab at the beginning of each line
                    finalText = finalText + '\t' + lineToInsert + '\n';
                    // Advances by the kept line's length, which leaves the dropped space at the
                    // front; TrimStart(' ') removes it so the next line does not start with a
                    // space. Trailing spaces at the end of a body stay on its last line.
                    blockString = blockString.Substring(lineToInsert.Length, (blockString.Length - lineToInsert.Length)).TrimStart(' ');
                }

                //replace the block with all extracted lines within a block
                parsedString = parsedString.Remove(startIndex, (endIndex - startIndex + endIndicator.Length));
                // Inserting at the old startIndex puts the wrapped lines where the tagged span
                // was, so text before the tag, such as a clause number, stays on the same line as
                // the first wrapped line, separated from it by the tab.
                parsedString = parsedString.Insert(startIndex, finalText);

                //Set index to next block
                startIndex = parsedString.IndexOf(startIndicator);
                // Searched again from the start because the removal and insertion shifted every
                // later index; without nesting, the inserted lines hold no tags, so the search
                // lands on the next block.
                endIndex = parsedString.IndexOf(endIndicator);
            }
            
            //Return the parsed string with breaked lines and full width lines at least
            return parsedString;
        }
    }
}
