/*
 * Fills the control's PredictionDocument with a horary-question report, and also dispatches a
 * pending rebuild. BuildPrediction3 clears the document and splits the localized "lHoraryResult"
 * template into numbered label segments. It then builds one paragraph from alternating runs: a
 * two-decimal score taken from akid in one font and size, followed by a label and its text in
 * another. Sections for each chosen house and planet appear only when that entry of
 * ActiveSet.HoraryHouse or HoraryPlanet is nonzero, and two percentages close the paragraph. A
 * second paragraph carries HoraryResultText, which also replaces GlobalFunction.gPredictionText
 * after the old value is kept in akes.
 */
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;

using DallaRa;

namespace Horoscope
{
    /// <summary>
    /// Interaction logic for LeoPrediction.xaml
    /// </summary>
    public sealed partial class LeoPrediction : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Formats precomputed results into the document and does no calculation itself. The akid
        /// scores, HoraryValues01 to HoraryValues14, akia, akib, akic, exaltationCodes, akif and
        /// akie must already be filled before the call. akid is read at indices up to 24 when every
        /// house and planet section is shown.
        /// </summary>
        private void BuildPrediction3()
        {
            // Clearing first makes the report replace any earlier prediction. Both paragraphs
            // built below are added after this point, so the document ends with exactly these two
            // blocks.
            PredictionDocument.Blocks.Clear();
            string comma = "";

            string s;
            // The expanded template is used by position, s1[0] through s1[15], so the localized
            // string must yield at least sixteen segments or an index here throws. akeg is
            // appended after most labels as their separator.
            string[] s1 = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lHoraryResult"), ref LanguageResources);
            // The first header line is the question label plus ActiveSet.HoraryQuestion. The
            // second line begins with the house label, and the loop below completes it.
            s = comma + s1[0] + " " + akeg + " " + GlobalFunction.ActiveSet.HoraryQuestion + "\r\n" + s1[1] + " " + akeg + " ";
            byte i;
            // Up to three house numbers are listed. They are 1-based with 0 meaning unset, so akeb
            // is indexed at the number minus one: HoraryHouse {7, 0, 0} appends akeb[6]. The akeh
            // separator follows the first and second entries whenever the array holds more than
            // two elements, whether or not the next entry is set.
            for (i = 0; i < 3; i++)
            {
                if ((GlobalFunction.ActiveSet.HoraryHouse.Length > i && GlobalFunction.ActiveSet.HoraryHouse[i] != 0))
                {
                    s += akeb[GlobalFunction.ActiveSet.HoraryHouse[i] - 1];
                    if (i < 2)
                    {
                        if (GlobalFunction.ActiveSet.HoraryHouse.Length > 2)
                        {
                            s = s + akeh + " ";
                        }
                    }
                }
            }
            // s1[2] starts the third header line, which lists the chosen planets.
            s = s + "\r\n" + s1[2] + akeg + " ";
            // Up to two planet codes are listed. Unlike house numbers, planet codes index
            // planetNames directly with no offset, and akeh follows only the first name.
            for (i = 0; i < 2; i++)
            {
                if (GlobalFunction.ActiveSet.HoraryPlanet.Length > i && GlobalFunction.ActiveSet.HoraryPlanet[i] != 0)
                {
                    s += planetNames[GlobalFunction.ActiveSet.HoraryPlanet[i]];
                    if (i == 0)
                    {
                        s = s + akeh + " ";
                    }
                }
            }

            // The blank line separates the header from the scored lines that follow.
            s += "\r\n\r\n";

            // p1 collects every run of the main report. Scores always use TextFamily25 at size
            // akeo, and labels and text use TextFamily11 at size aken. Each switch between the two
            // styles therefore needs a new Run.
            Paragraph p1 = new Paragraph();
            Run r0 = new Run();
            r0.FontFamily = akeq.TextFamily11;
            r0.FontSize = aken;
            r0.Text = s;
            p1.Inlines.Add(r0);

            // F2 rounds to two decimals, so an akid[0] of 3.456 shows as "3.46", using the current
            // culture's decimal separator.
            s = string.Format("{0:F2}", akid[0]);
            r0 = new Run();
            r0.FontFamily = akeq.TextFamily25;
            r0.FontSize = akeo;
            r0.Text = s;
            p1.Inlines.Add(r0);

            s = " " + s1[3];
            // HoraryValues01 is read by position. [0] picks a word from akec, [1] is printed as a
            // bare number after a dash, and [2] picks a sentence from horaryTexts1. Items [3] and
            // [4] feed the placement line further down.
            s = s + akeg + " " + akec[HoraryValues01[0]];
            r0 = new Run();
            r0.FontFamily = akeq.TextFamily11;
            r0.FontSize = aken;
            r0.Text = s;
            p1.Inlines.Add(r0);

            s = " - " + HoraryValues01[1].ToString() + " ";
            r0 = new Run();
            r0.FontFamily = akeq.TextFamily25;
            r0.FontSize = akeo;
            r0.Text = s;
            p1.Inlines.Add(r0);

            s = horaryTexts1[HoraryValues01[2]];
            r0 = new Run();
            r0.FontFamily = akeq.TextFamily11;
            r0.FontSize = aken;
            r0.Text = s;
            p1.Inlines.Add(r0);

            s = "\r\n";

            s += string.Format("{0:F2}", akid[1]);
            r0 = new Run();
            r0.FontFamily = akeq.TextFamily25;
            r0.FontSize = akeo;
            r0.Text = s;
            p1.Inlines.Add(r0);

            // HoraryValues02 is a zero-terminated list of planet codes. A zero at index 0 prints
            // horaryTexts1[3] instead of any name. Otherwise names are joined with akeh until the
            // following code is zero, up to nine names. For example, {3, 5, 0} gives
            // planetNames[3] + akeh + planetNames[5].
            s = " " + s1[4] + akeg + " ";
            for (i = 0; i < 9; i++)
            {
                if (i == 0 && HoraryValues02[i] == 0)
                {
                    s += horaryTexts1[3];
                    break;
                }
                else
                {
                    s += planetNames[HoraryValues02[i]];
                    if (HoraryValues02[i + 1] == 0) break;
                    s = s + akeh;
                }
            }
            r0 = new Run();
            r0.FontFamily = akeq.TextFamily11;
            r0.FontSize = aken;
            r0.Text = s;
            p1.Inlines.Add(r0);

            s = "\r\n";
            s += string.Format("{0:F2}", akid[2]);
            r0 = new Run();
            r0.FontFamily = akeq.TextFamily25;
            r0.FontSize = akeo;
            r0.Text = s;
            p1.Inlines.Add(r0);

            s = " " + s1[5];
            s += akeg + " ";
            // The literal "In " is added before the house name only when akem is 0, 4, 5 or 6. The
            // placement line then names the house from HoraryValues01[3] (1-based into akeb)
            // followed by akdr[9]. The text akdr[HoraryValues01[4]] goes on an indented new line.
            if (akem == 0 || akem == 4 || akem == 6 || akem == 5)
            {
                s += "In ";
            }
            s = s + akeb[HoraryValues01[3] - 1] + " ";
            s += akdr[9];

            // The line break plus eight spaces puts the akdr text on its own indented line. The
            // same pattern is used for every continuation below.
            s += "\r\n        ";
            s += akdr[HoraryValues01[4]];
            r0 = new Run();
            r0.FontFamily = akeq.TextFamily11;
            r0.FontSize = aken;
            r0.Text = s;
            p1.Inlines.Add(r0);

            s = "\r\n";
            s += string.Format("{0:F2}", akid[3]);
            r0 = new Run();
            r0.FontFamily = akeq.TextFamily25;
            r0.FontSize = akeo;
            r0.Text = s;
            p1.Inlines.Add(r0);

            // s1[6] and s1[7] together label a second planet list, HoraryValues03. It is read in
            // the same zero-terminated way as HoraryValues02.
            s = " " + s1[6];
            s += " " + s1[7];
            s += akeg + "\r\n        ";
            for (i = 0; i < 9; i++)
            {
                if (i == 0 && HoraryValues03[i] == 0)
                {
                    s += horaryTexts1[3];
                    break;
                }
                else
                {
                    s += planetNames[HoraryValues03[i]];
                    if (HoraryValues03[i + 1] == 0) break;
                    s = s + akeh;
                }
            }
            r0 = new Run();
            r0.FontFamily = akeq.TextFamily11;
            r0.FontSize = aken;
            r0.Text = s;
            p1.Inlines.Add(r0);

            s = "\r\n";
            s += string.Format("{0:F2}", akid[4]);
            r0 = new Run();
            r0.FontFamily = akeq.TextFamily25;
            r0.FontSize = akeo;
            r0.Text = s;
            p1.Inlines.Add(r0);

            // HoraryValues04 drives the next two scored lines. [0] indexes nakshatraNames, [1] is
            // printed as a number, and [2] picks text from horaryTexts1. [3] and [4] give the
            // house and the akdr entry for the placement line under akid[5].
            s = " " + s1[8] + akeg + " ";
            s += nakshatraNames[HoraryValues04[0]];
            r0 = new Run();
            r0.FontFamily = akeq.TextFamily11;
            r0.FontSize = aken;
            r0.Text = s;
            p1.Inlines.Add(r0);

            s = " - ";
            s += HoraryValues04[1];
            s += "\r\n        ";
            r0 = new Run();
            r0.FontFamily = akeq.TextFamily25;
            r0.FontSize = akeo;
            r0.Text = s;
            p1.Inlines.Add(r0);

            s = horaryTexts1[HoraryValues04[2]];
            r0 = new Run();
            r0.FontFamily = akeq.TextFamily11;
            r0.FontSize = aken;
            r0.Text = s;
            p1.Inlines.Add(r0);

            s = "\r\n";
            s += string.Format("{0:F2}", akid[5]);
            r0 = new Run();
            r0.FontFamily = akeq.TextFamily25;
            r0.FontSize = akeo;
            r0.Text = s;
            p1.Inlines.Add(r0);

            s = " " + s1[8] + akeg + " ";
            if (akem == 0 || akem == 4 || akem == 5 || akem == 6)
            {
                s += "In ";
            }
            // As with HoraryValues01[3], the house value is 1-based, so a 0 here would index akeb
            // at -1.
            s = s + akeb[HoraryValues04[3] - 1] + " ";
            s += akdr[9];

            s += "\r\n        ";
            s += akdr[HoraryValues04[4]];

            r0 = new Run();
            r0.FontFamily = akeq.TextFamily11;
            r0.FontSize = aken;
            r0.Text = s;
            p1.Inlines.Add(r0);

            s = "\r\n";

            s += string.Format("{0:F2}", akid[6]);
            r0 = new Run();
            r0.FontFamily = akeq.TextFamily25;
            r0.FontSize = akeo;
            r0.Text = s;
            p1.Inlines.Add(r0);

            s = " " + s1[8];
            s = s + " " + s1[7];
            s = s + akeg + "\r\n        ";

            // exaltationCodes uses the same zero-terminated layout. From here on, each akeh
            // separator is followed by a space.
            for (i = 0; i < 9; i++)
            {
                if (i == 0 && exaltationCodes[i] == 0)
                {
                    s += horaryTexts1[3];
                    break;
                }
                else
                {
                    s += planetNames[exaltationCodes[i]];
                    if (exaltationCodes[i + 1] == 0) break;
                    s = s + akeh + " ";
                }
            }
            r0 = new Run();
            r0.FontFamily = akeq.TextFamily11;
            r0.FontSize = aken;
            r0.Text = s;
            p1.Inlines.Add(r0);

            // This is the first house section, with four scored lines from akid[7] to akid[10].
            // HoraryValues05 holds [0] a horaryTexts1 index, [1] a 1-based house and [2] an akdr
            // index. HoraryValues06 and HoraryValues07 are planet lists. This test reads
            // HoraryHouse[0] with no length test, so the array must not be empty.
            if (GlobalFunction.ActiveSet.HoraryHouse[0] != 0)
            {
                s = "\r\n";
                s += string.Format("{0:F2}", akid[7]);
                r0 = new Run();
                r0.FontFamily = akeq.TextFamily25;
                r0.FontSize = akeo;
                r0.Text = s;
                p1.Inlines.Add(r0);

                // The label begins with the chosen house's own name from akeb, followed by s1[9].
                s = " " + akeb[GlobalFunction.ActiveSet.HoraryHouse[0] - 1];
                s = s + " " + s1[9];
                s = s + akeg + "\r\n        ";
                s += horaryTexts1[HoraryValues05[0]];
                r0 = new Run();
                r0.FontFamily = akeq.TextFamily11;
                r0.FontSize = aken;
                r0.Text = s;
                p1.Inlines.Add(r0);

                s = "\r\n";
                s += string.Format("{0:F2}", akid[8]);
                r0 = new Run();
                r0.FontFamily = akeq.TextFamily25;
                r0.FontSize = akeo;
                r0.Text = s;
                p1.Inlines.Add(r0);

                // s1[4] is reused as the label here, as for the HoraryValues02 list.
                s = " " + s1[4] + akeg + "\r\n        ";

                for (i = 0; i < 9; i++)
                {
                    if (i == 0 && HoraryValues06[i] == 0)
                    {
                        s += horaryTexts1[3];
                        break;
                    }
                    else
                    {
                        s += planetNames[HoraryValues06[i]];
                        if (HoraryValues06[i + 1] == 0) break;
                        s = s + akeh + " ";
                    }
                }
                r0 = new Run();
                r0.FontFamily = akeq.TextFamily11;
                r0.FontSize = aken;
                r0.Text = s;
                p1.Inlines.Add(r0);

                s = "\r\n";
                s += string.Format("{0:F2}", akid[9]);
                r0 = new Run();
                r0.FontFamily = akeq.TextFamily25;
                r0.FontSize = akeo;
                r0.Text = s;
                p1.Inlines.Add(r0);

                s = " " + s1[10] + akeg + " ";
                if (akem == 0 || akem == 4 || akem == 5 || akem == 6)
                {
                    s += "In ";
                }
                s = s + akeb[HoraryValues05[1] - 1] + " ";
                s += akdr[9];
                s += "\r\n        ";
                s += akdr[HoraryValues05[2]];
                r0 = new Run();
                r0.FontFamily = akeq.TextFamily11;
                r0.FontSize = aken;
                r0.Text = s;
                p1.Inlines.Add(r0);

                s = "\r\n";
                s += string.Format("{0:F2}", akid[10]);
                r0 = new Run();
                r0.FontFamily = akeq.TextFamily25;
                r0.FontSize = akeo;
                r0.Text = s;
                p1.Inlines.Add(r0);

                s = " " + s1[10];
                s = s + " " + s1[7];
                s = s + akeg + "\r\n        ";

                for (i = 0; i < 9; i++)
                {
                    if (i == 0 && HoraryValues07[i] == 0)
                    {
                        s += horaryTexts1[3];
                        break;
                    }
                    else
                    {
                        s += planetNames[HoraryValues07[i]];
                        if (HoraryValues07[i + 1] == 0) break;
                        s = s + akeh + " ";
                    }
                }
                r0 = new Run();
                r0.FontFamily = akeq.TextFamily11;
                r0.FontSize = aken;
                r0.Text = s;
                p1.Inlines.Add(r0);
            }

            // The second house section has the same layout on akid[11] to akid[14]. HoraryValues08
            // plays the role of HoraryValues05, and HoraryValues09 and HoraryValues10 are its
            // lists. The length guard skips this section for a one-element array.
            if (GlobalFunction.ActiveSet.HoraryHouse.Length > 1 && GlobalFunction.ActiveSet.HoraryHouse[1] != 0)
            {
                s = "\r\n";
                s += string.Format("{0:F2}", akid[11]);
                r0 = new Run();
                r0.FontFamily = akeq.TextFamily25;
                r0.FontSize = akeo;
                r0.Text = s;
                p1.Inlines.Add(r0);

                s = " " + akeb[GlobalFunction.ActiveSet.HoraryHouse[1] - 1];
                s = s + " " + s1[9];
                s = s + akeg + "\r\n        ";
                s += horaryTexts1[HoraryValues08[0]];
                r0 = new Run();
                r0.FontFamily = akeq.TextFamily11;
                r0.FontSize = aken;
                r0.Text = s;
                p1.Inlines.Add(r0);

                s = "\r\n";
                s += string.Format("{0:F2}", akid[12]);
                r0 = new Run();
                r0.FontFamily = akeq.TextFamily25;
                r0.FontSize = akeo;
                r0.Text = s;
                p1.Inlines.Add(r0);

                s = " " + s1[4];
                s = s + akeg + "\r\n        ";

                for (i = 0; i < 9; i++)
                {
                    if (i == 0 && HoraryValues09[i] == 0)
                    {
                        s += horaryTexts1[3];
                        break;
                    }
                    else
                    {
                        s += planetNames[HoraryValues09[i]];
                        if (HoraryValues09[i + 1] == 0) break;
                        s = s + akeh + " ";
                    }
                }
                r0 = new Run();
                r0.FontFamily = akeq.TextFamily11;
                r0.FontSize = aken;
                r0.Text = s;
                p1.Inlines.Add(r0);

                s = "\r\n";
                s += string.Format("{0:F2}", akid[13]);
                r0 = new Run();
                r0.FontFamily = akeq.TextFamily25;
                r0.FontSize = akeo;
                r0.Text = s;
                p1.Inlines.Add(r0);

                s = " " + s1[10] + akeg + " ";
                if (akem == 0 || akem == 4 || akem == 5 || akem == 6)
                {
                    s += "In ";
                }
                s = s + akeb[HoraryValues08[1] - 1] + " ";
                s += akdr[9];
                s += "\r\n        ";
                s += akdr[HoraryValues08[2]];
                r0 = new Run();
                r0.FontFamily = akeq.TextFamily11;
                r0.FontSize = aken;
                r0.Text = s;
                p1.Inlines.Add(r0);

                s = "\r\n";
                s += string.Format("{0:F2}", akid[14]);
                r0 = new Run();
                r0.FontFamily = akeq.TextFamily25;
                r0.FontSize = akeo;
                r0.Text = s;
                p1.Inlines.Add(r0);

                s = " " + s1[10];
                s = s + " " + s1[7];
                s = s + akeg + "\r\n        ";

                for (i = 0; i < 9; i++)
                {
                    if (i == 0 && HoraryValues10[i] == 0)
                    {
                        s += horaryTexts1[3];
                        break;
                    }
                    else
                    {
                        s += planetNames[HoraryValues10[i]];
                        if (HoraryValues10[i + 1] == 0) break;
                        s = s + akeh + " ";
                    }
                }
                r0 = new Run();
                r0.FontFamily = akeq.TextFamily11;
                r0.FontSize = aken;
                r0.Text = s;
                p1.Inlines.Add(r0);
            }

            // The third house section uses akid[15] to akid[18], with HoraryValues11 for text,
            // house and akdr index, and HoraryValues12 and HoraryValues13 as lists.
            if (GlobalFunction.ActiveSet.HoraryHouse.Length > 2 && GlobalFunction.ActiveSet.HoraryHouse[2] != 0)
            {
                s = "\r\n";
                s += string.Format("{0:F2}", akid[15]);
                r0 = new Run();
                r0.FontFamily = akeq.TextFamily25;
                r0.FontSize = akeo;
                r0.Text = s;
                p1.Inlines.Add(r0);

                s = " " + akeb[GlobalFunction.ActiveSet.HoraryHouse[2] - 1];
                s = s + " " + s1[9];
                s = s + akeg + "\r\n        ";
                s += horaryTexts1[HoraryValues11[0]];
                r0 = new Run();
                r0.FontFamily = akeq.TextFamily11;
                r0.FontSize = aken;
                r0.Text = s;
                p1.Inlines.Add(r0);

                s = "\r\n";
                s += string.Format("{0:F2}", akid[16]);
                r0 = new Run();
                r0.FontFamily = akeq.TextFamily25;
                r0.FontSize = akeo;
                r0.Text = s;
                p1.Inlines.Add(r0);

                s = " " + s1[4];
                s = s + akeg + "\r\n        ";

                for (i = 0; i < 9; i++)
                {
                    if (i == 0 && HoraryValues12[i] == 0)
                    {
                        s += horaryTexts1[3];
                        break;
                    }
                    else
                    {
                        s += planetNames[HoraryValues12[i]];
                        if (HoraryValues12[i + 1] == 0) break;
                        s = s + akeh + " ";
                    }
                }
                r0 = new Run();
                r0.FontFamily = akeq.TextFamily11;
                r0.FontSize = aken;
                r0.Text = s;
                p1.Inlines.Add(r0);

                s = "\r\n";
                s += string.Format("{0:F2}", akid[17]);
                r0 = new Run();
                r0.FontFamily = akeq.TextFamily25;
                r0.FontSize = akeo;
                r0.Text = s;
                p1.Inlines.Add(r0);

                s = " " + s1[10] + akeg + " ";
                if (akem == 0 || akem == 4 || akem == 5 || akem == 6)
                {
                    s += "In ";
                }
                s = s + akeb[HoraryValues11[1] - 1] + " ";
                s += akdr[9];
                s += "\r\n        ";
                s += akdr[HoraryValues11[2]];
                r0 = new Run();
                r0.FontFamily = akeq.TextFamily11;
                r0.FontSize = aken;
                r0.Text = s;
                p1.Inlines.Add(r0);

                s = "\r\n";
                s += string.Format("{0:F2}", akid[18]);
                r0 = new Run();
                r0.FontFamily = akeq.TextFamily25;
                r0.FontSize = akeo;
                r0.Text = s;
                p1.Inlines.Add(r0);

                s = " " + s1[10];
                s = s + " " + s1[7];
                s = s + akeg + "\r\n        ";

                for (i = 0; i < 9; i++)
                {
                    if (i == 0 && HoraryValues13[i] == 0)
                    {
                        s += horaryTexts1[3];
                        break;
                    }
                    else
                    {
                        s += planetNames[HoraryValues13[i]];
                        if (HoraryValues13[i + 1] == 0) break;
                        s = s + akeh + " ";
                    }
                }
                r0 = new Run();
                r0.FontFamily = akeq.TextFamily11;
                r0.FontSize = aken;
                r0.Text = s;
                p1.Inlines.Add(r0);
            }

            // The first chosen planet gets three scored lines, akid[19] to akid[21].
            // HoraryValues14 gives its text, house and akdr index, and akia is its planet list.
            // Each label starts with that planet's name. HoraryPlanet[0] is read without a length
            // test, so the array must not be empty.
            if (GlobalFunction.ActiveSet.HoraryPlanet[0] != 0)
            {
                s = "\r\n";
                s += string.Format("{0:F2}", akid[19]);
                r0 = new Run();
                r0.FontFamily = akeq.TextFamily25;
                r0.FontSize = akeo;
                r0.Text = s;
                p1.Inlines.Add(r0);

                s = " " + planetNames[GlobalFunction.ActiveSet.HoraryPlanet[0]];
                s = s + " " + s1[11];
                s = s + akeg + "\r\n        ";
                s += horaryTexts1[HoraryValues14[0]];
                r0 = new Run();
                r0.FontFamily = akeq.TextFamily11;
                r0.FontSize = aken;
                r0.Text = s;
                p1.Inlines.Add(r0);

                s = "\r\n";
                s += string.Format("{0:F2}", akid[20]);
                r0 = new Run();
                r0.FontFamily = akeq.TextFamily25;
                r0.FontSize = akeo;
                r0.Text = s;
                p1.Inlines.Add(r0);

                // This line has the same placement format as the house sections: an optional "In
                // ", the house from HoraryValues14[1] minus one, akdr[9], then
                // akdr[HoraryValues14[2]] indented.
                s = " " + planetNames[GlobalFunction.ActiveSet.HoraryPlanet[0]] + akeg + " ";
                if (akem == 0 || akem == 4 || akem == 5 || akem == 6)
                {
                    s += "In ";
                }
                s = s + akeb[HoraryValues14[1] - 1] + " ";
                s += akdr[9];
                s += "\r\n        ";
                s += akdr[HoraryValues14[2]];
                r0 = new Run();
                r0.FontFamily = akeq.TextFamily11;
                r0.FontSize = aken;
                r0.Text = s;
                p1.Inlines.Add(r0);

                s = "\r\n";
                s += string.Format("{0:F2}", akid[21]);
                r0 = new Run();
                r0.FontFamily = akeq.TextFamily25;
                r0.FontSize = akeo;
                r0.Text = s;
                p1.Inlines.Add(r0);

                s = " " + planetNames[GlobalFunction.ActiveSet.HoraryPlanet[0]];
                s = s + " " + s1[7];
                s = s + akeg + "\r\n        ";

                for (i = 0; i < 9; i++)
                {
                    if (i == 0 && akia[i] == 0)
                    {
                        s += horaryTexts1[3];
                        break;
                    }
                    else
                    {
                        s += planetNames[akia[i]];
                        if (akia[i + 1] == 0) break;
                        s = s + akeh + " ";
                    }
                }
                r0 = new Run();
                r0.FontFamily = akeq.TextFamily11;
                r0.FontSize = aken;
                r0.Text = s;
                p1.Inlines.Add(r0);
            }

            // The second chosen planet uses akid[22] to akid[24]. akib takes the role of
            // HoraryValues14, and akic is the list. The length guard skips it for a one-element
            // array.
            if (GlobalFunction.ActiveSet.HoraryPlanet.Length > 1 && GlobalFunction.ActiveSet.HoraryPlanet[1] != 0)
            {
                s = "\r\n";
                s += string.Format("{0:F2}", akid[22]);
                r0 = new Run();
                r0.FontFamily = akeq.TextFamily25;
                r0.FontSize = akeo;
                r0.Text = s;
                p1.Inlines.Add(r0);

                s = " " + planetNames[GlobalFunction.ActiveSet.HoraryPlanet[1]];
                s = s + " " + s1[11];
                s = s + akeg + "\r\n        ";
                s += horaryTexts1[akib[0]];
                r0 = new Run();
                r0.FontFamily = akeq.TextFamily11;
                r0.FontSize = aken;
                r0.Text = s;
                p1.Inlines.Add(r0);

                s = "\r\n";
                s += string.Format("{0:F2}", akid[23]);
                r0 = new Run();
                r0.FontFamily = akeq.TextFamily25;
                r0.FontSize = akeo;
                r0.Text = s;
                p1.Inlines.Add(r0);

                s = " " + planetNames[GlobalFunction.ActiveSet.HoraryPlanet[1]] + akeg + " ";
                if (akem == 0 || akem == 4 || akem == 5 || akem == 6)
                {
                    s += "In ";
                }
                s = s + akeb[akib[1] - 1] + " ";
                s += akdr[9];
                s += "\r\n        ";
                s += akdr[akib[2]];
                r0 = new Run();
                r0.FontFamily = akeq.TextFamily11;
                r0.FontSize = aken;
                r0.Text = s;
                p1.Inlines.Add(r0);

                s = "\r\n";
                s += string.Format("{0:F2}", akid[24]);
                r0 = new Run();
                r0.FontFamily = akeq.TextFamily25;
                r0.FontSize = akeo;
                r0.Text = s;
                p1.Inlines.Add(r0);

                s = " " + planetNames[GlobalFunction.ActiveSet.HoraryPlanet[1]];
                s = s + " " + s1[7];
                s = s + akeg + "\r\n        ";

                for (i = 0; i < 9; i++)
                {
                    if (i == 0 && akic[i] == 0)
                    {
                        s += horaryTexts1[3];
                        break;
                    }
                    else
                    {
                        s += planetNames[akic[i]];
                        if (akic[i + 1] == 0) break;
                        s = s + akeh + " ";
                    }
                }
                r0 = new Run();
                r0.FontFamily = akeq.TextFamily11;
                r0.FontSize = aken;
                r0.Text = s;
                p1.Inlines.Add(r0);
            }

            // The closing figures are akif and akie, each printed with two decimals and a percent
            // sign, so an akif of 62.5 shows as "62.50%: ". Each is followed by s1[12] and then
            // s1[13] or s1[14].
            s = "\r\n\r\n";
            s += string.Format("{0:F2}", akif);
            s += "%: ";
            r0 = new Run();
            r0.FontFamily = akeq.TextFamily25;
            r0.FontSize = akeo;
            r0.Text = s;
            p1.Inlines.Add(r0);

            s = s1[12] + " ";
            s += s1[13];
            s += "\r\n";
            r0 = new Run();
            r0.FontFamily = akeq.TextFamily11;
            r0.FontSize = aken;
            r0.Text = s;
            p1.Inlines.Add(r0);

            s = string.Format("{0:F2}", akie);
            s += "%: ";
            r0 = new Run();
            r0.FontFamily = akeq.TextFamily25;
            r0.FontSize = akeo;
            r0.Text = s;
            p1.Inlines.Add(r0);

            s = s1[12] + " ";
            s += s1[14];
            s += "\r\n\r\n";
            // s1[15] and akeg end the main paragraph and introduce the result text, which follows
            // as a separate paragraph.
            s += s1[15];

            s = s + " " + akeg;

            r0 = new Run();
            r0.FontFamily = akeq.TextFamily11;
            r0.FontSize = aken;
            r0.Text = s;
            p1.Inlines.Add(r0);

            // Colors come from the current GlobalState.FontScheme. Justified alignment applies to
            // the whole document, including the paragraph added later.
            PredictionDocument.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor27);
            PredictionDocument.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor01);
            PredictionDocument.TextAlignment = TextAlignment.Justify;
            PredictionDocument.Blocks.Add(p1);
            // The flag is cleared before it is copied, so FromDatabase is false after every call
            // of this method.
            DallaRa.GlobalFunction.PredictionFromDBFlag = false;
            FromDatabase = DallaRa.GlobalFunction.PredictionFromDBFlag;

            // The previous global prediction text and the document's font family are kept in akes
            // and aket. The global text is then replaced with HoraryResultText, so any other code
            // that reads gPredictionText sees this horary result.
            akes = DallaRa.GlobalFunction.gPredictionText;
            aket = PredictionDocument.FontFamily;
            DallaRa.GlobalFunction.gPredictionText = HoraryResultText;
            r0 = new Run();

            r0.FontSize = aken;
            r0.Text = DallaRa.GlobalFunction.gPredictionText;
            ThemePalette aFontSetup = default(ThemePalette);

            // The result run's font comes from a freshly loaded default scheme, not from
            // GlobalState.FontScheme. PredictionFontFamily 1 selects TextFamily11 and 2 selects
            // TextFamily13. Any other value leaves the run's FontFamily unset, so it inherits the
            // document's font.
            aFontSetup = GlobalState.LoadDefaultFontScheme();
            if (DallaRa.GlobalFunction.PredictionFontFamily == 1)
            {
                r0.FontFamily = aFontSetup.TextFamily11;
            }
            else if (DallaRa.GlobalFunction.PredictionFontFamily == 2)
            {
                r0.FontFamily = aFontSetup.TextFamily13;
            }

            PredictionDocument.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor27);
            PredictionDocument.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor01);
            PredictionDocument.TextAlignment = TextAlignment.Justify;
            // The result text becomes the second block, after p1.
            PredictionDocument.Blocks.Add(new Paragraph(r0));
            DallaRa.GlobalFunction.PredictionFromDBFlag = false;
            FromDatabase = DallaRa.GlobalFunction.PredictionFromDBFlag;
        }

        /// <summary>
        /// Runs the builder matching pendingState. State 7 builds the monthly prediction when
        /// MatchingIndex is 4 and the readings otherwise. State 8 builds yogas with MatchingIndex
        /// shifted up by one, so MatchingIndex 2 calls BuildYogas(3). Every other state returns
        /// without doing anything.
        /// </summary>
        private void RunPendingAction()
        {
            switch (pendingState)
            {
                case 7:
                    if (MatchingIndex == 4)
                    {
                        BuildMonthlyPrediction();
                        return;
                    }
                    BuildReadings();
                    return;
                case 8:
                    BuildYogas((byte)(MatchingIndex + 1));
                    return;
                default:
                    return;
            }
        }

        /// <summary>
        /// Returns the varshPhal field as stored.
        /// </summary>
        public VarshPhal GetVarshPhal()
        {
            return varshPhal;
        }

        /// <summary>
        /// Replaces varshPhal with no check, so a null passes straight through to GetVarshPhal.
        /// </summary>
        public void SetVarshPhal(VarshPhal value)
        {
            varshPhal = value;
        }

    }


}
