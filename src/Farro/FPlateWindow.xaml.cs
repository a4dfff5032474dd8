/*
 * Edits a plate model bound as the window's DataContext, runs its computation once every bound
 * control passes validation, and exports the first load combination's inputs and results into a
 * Word report. A reinforcement TextBox opens the SetReinforcement dialog and writes its result
 * back into the Combination behind that box's binding. The report copies an embedded template into
 * a temp folder and starts Word through COM. It fills text placeholders, keeps one conditional
 * template block per check and deletes the others, then offers to save. Word is quit and the temp
 * folder removed whether or not a step throws.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Farro
{
    public partial class FPlateWindow: Window, INotifyPropertyChanged
    {
        /// <summary>
        /// Backing field for currentCombination; the constructor sets it to the first combination.
        /// </summary>
        object _currentCombination;
        public object currentCombination
        {
            get { return _currentCombination; }
            // The setter raises PropertyChanged even when the new value equals the old one, so
            // bindings to this window property refresh on every assignment.
            set { _currentCombination = value; OnPropertyChanged(nameof(currentCombination)); }
        }

        /// <summary>
        /// The single model instance shared by the UI through DataContext, by the Compute handler
        /// and by the report writer, which reads only its first combination.
        /// </summary>
        Model.Fplate FPlate1 = new Model.Fplate();
        public FPlateWindow()
        {
            // InitializeComponent must run first so the XAML elements exist before DataContext is
            // assigned and their bindings resolve against FPlate1.
            InitializeComponent();

            DataContext = FPlate1;
            // Indexing element 0 requires the model to hold at least one combination when the
            // window is built; with none, the constructor throws.
            currentCombination = FPlate1.combinations[0];
        }

        /// <summary>
        /// Handler attached to reinforcement TextBoxes: it takes the edited field from the sender's
        /// Text binding rather than from a parameter, so one handler serves all ten reinforcement
        /// fields.
        /// </summary>
        private void set_reinforcement(object sender, RoutedEventArgs e)
        {
            // The cast yields null when the sender is not a TextBox.
            var _text = sender as TextBox;

            // Setting Owner to this window keeps the modal dialog on top of it and centred
            // relative to it, as WPF owner windows do.
            SetReinforcement settingsWindow = new SetReinforcement()
            {
                Owner = Window.GetWindow(this)
            };

            // ShowDialog returns a nullable bool; only an explicit true (dialog accepted) writes a
            // value, and false or null leaves the model untouched.
            if (settingsWindow.ShowDialog() == true)
            {
                var bindingExpression = _text.GetBindingExpression(TextBox.TextProperty);
                // Exact type comparison, so a DataItem of a type derived from Model.Combination is
                // not handled and nothing is written.
                if (bindingExpression.DataItem.GetType() == typeof(Model.Combination))
                {
                    var combination = bindingExpression.DataItem as Model.Combination;
                    // ResolvedSourcePropertyName is the last property name in the binding path,
                    // e.g. a path of reinforcement.As2S resolves to "As2S"; names outside these
                    // ten cases fall through silently.
                    switch (bindingExpression.ResolvedSourcePropertyName)
                    {
                        case "As1S":
                            // The dialog value is divided by 10000 before storing; for example a
                            // result of 7.85 is stored as 0.000785, and the report multiplies by
                            // 10000 to print 7.85 again.
                            combination.reinforcement.As1S = settingsWindow.result / 10000;
                            break;

                        case "As2S":
                            combination.reinforcement.As2S = settingsWindow.result / 10000;
                            break;

                        case "As3S":
                            combination.reinforcement.As3S = settingsWindow.result / 10000;
                            break;

                        case "As4S":
                            combination.reinforcement.As4S = settingsWindow.result / 10000;
                            break;

                        case "Au1S":
                            combination.reinforcement.Au1S = settingsWindow.result / 10000;
                            break;

                        case "Au2S":
                            combination.reinforcement.Au2S = settingsWindow.result / 10000;
                            break;

                        case "Au3S":
                            combination.reinforcement.Au3S = settingsWindow.result / 10000;
                            break;

                        case "Au4S":
                            combination.reinforcement.Au4S = settingsWindow.result / 10000;
                            break;

                        case "Asw1S":
                            combination.reinforcement.Asw1S = settingsWindow.result / 10000;
                            break;

                        case "Asw2S":
                            combination.reinforcement.Asw2S = settingsWindow.result / 10000;
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Computation runs only when the whole visual tree under _FPlateWindow reports no
        /// validation errors, so invalid input never reaches FPlate1.Compute.
        /// </summary>
        private void Compute_Click(object sender, RoutedEventArgs e)
        {
            if (!IsValid(_FPlateWindow))
            {
                MessageBox.Show("Пожалуйста, проверьте исходные данные. Некоторые из них некорректны.");
                return;
            }

            FPlate1.Compute();
        }

        private void Report_Click(object sender, RoutedEventArgs e)
        {
            // Path.GetTempPath ends with a directory separator, so appending "Farro" names a
            // subfolder of the user's temp directory.
            string TempDir = Path.GetTempPath() + "Farro";
            string TempPath = TempDir + @"\fplate_report_template.docx";
            DirectoryInfo ReportTemplateDirectory = new DirectoryInfo(TempDir);
            // Missing.Value fills the optional COM parameters that Word should treat as omitted;
            // vFalse is passed where Word should not save or prompt.
            object missing = Missing.Value;
            object vFalse = false;
            Microsoft.Office.Interop.Word._Application wordApp = null;
            try
            {
                // The template file is written only when the folder does not exist yet; the
                // finally block deletes the folder after each run, so the next run recreates both.
                if (!ReportTemplateDirectory.Exists)
                {
                    ReportTemplateDirectory.Create();
                    File.WriteAllBytes(TempPath, Properties.Resources.fplate_report_template);
                }
                // Creates the COM object for the given CLSID and casts it to the Word application
                // interface; any failure here lands in the catch and is shown in a message box.
                wordApp = (Microsoft.Office.Interop.Word.Application)Activator.CreateInstance(Marshal.GetTypeFromCLSID(new Guid("000209FF-0000-0000-C000-000000000046")));
                Object tempFile = TempPath;
                // Documents.Add uses the template file as the basis of a new unsaved document, so
                // the template on disk is never modified.
                Microsoft.Office.Interop.Word._Document doc = wordApp.Documents.Add(ref tempFile, ref missing, ref missing, ref missing);

                FindAndReplace(wordApp, "_Name", FPlate1.Name);
                FindAndReplace(wordApp, "_REI", FPlate1.REI.ToString());
                // Lengths are multiplied by 1000 for printing, e.g. h = 0.2 prints as 200.
                FindAndReplace(wordApp, "_h", (FPlate1.h * 1000).ToString());
                FindAndReplace(wordApp, "_concrete_type", FPlate1.concrete.Type);
                FindAndReplace(wordApp, "_concrete_class", FPlate1.concrete.Class);
                FindAndReplace(wordApp, "_rebarlong_class", FPlate1.rebar_long_class);
                FindAndReplace(wordApp, "_rebarcross_class", FPlate1.rebar_cross_class);
                FindAndReplace(wordApp, "_a1", FPlate1.a1 * 1000);
                FindAndReplace(wordApp, "_a2", FPlate1.a2 * 1000);
                FindAndReplace(wordApp, "_a3", FPlate1.a3 * 1000);
                FindAndReplace(wordApp, "_a4", FPlate1.a4 * 1000);
                // Areas are multiplied by 10000, undoing the division done when they were entered
                // through the reinforcement dialog.
                FindAndReplace(wordApp, "_As1_S", FPlate1.combinations[0].reinforcement.As1S * 10000);
                FindAndReplace(wordApp, "_As2_S", FPlate1.combinations[0].reinforcement.As2S * 10000);
                FindAndReplace(wordApp, "_As3_S", FPlate1.combinations[0].reinforcement.As3S * 10000);
                FindAndReplace(wordApp, "_As4_S", FPlate1.combinations[0].reinforcement.As4S * 10000);
                FindAndReplace(wordApp, "_As1_T", FPlate1.As1.T);
                FindAndReplace(wordApp, "_As2_T", FPlate1.As2.T);
                FindAndReplace(wordApp, "_As3_T", FPlate1.As3.T);
                FindAndReplace(wordApp, "_As4_T", FPlate1.As4.T);
                FindAndReplace(wordApp, "_As1_R", FPlate1.As1.RsT);
                FindAndReplace(wordApp, "_As2_R", FPlate1.As2.RsT);
                FindAndReplace(wordApp, "_As3_R", FPlate1.As3.RsT);
                FindAndReplace(wordApp, "_As4_R", FPlate1.As4.RsT);
                FindAndReplace(wordApp, "_at1", FPlate1.at1 * 1000);
                // Moments are divided by 9.80665e-3 before printing; for example a stored
                // 0.0196133 prints as 2.
                FindAndReplace(wordApp, "_force_Mx", FPlate1.combinations[0].force_norm_full.Mx / 9.80665e-3);
                FindAndReplace(wordApp, "_force_My", FPlate1.combinations[0].force_norm_full.My / 9.80665e-3);
                // Placeholders beginning with # hold computed results for combination 0 in the x
                // direction; kT_My below repeats the same set for y.
                FindAndReplace(wordApp, "#As_S_x", FPlate1.combinations[0].result.kT_Mx.As * 10000);
                FindAndReplace(wordApp, "#as_x", FPlate1.combinations[0].result.kT_Mx.aS * 1000);
                FindAndReplace(wordApp, "#As_R_x", FPlate1.combinations[0].result.kT_Mx.Rs);
                FindAndReplace(wordApp, "#Asc_S_x", FPlate1.combinations[0].result.kT_Mx.Asc * 10000);
                FindAndReplace(wordApp, "#asc_x", FPlate1.combinations[0].result.kT_Mx.asc * 1000);
                FindAndReplace(wordApp, "#Asc_R_x", FPlate1.combinations[0].result.kT_Mx.Rsc);
                FindAndReplace(wordApp, "#h0s_x", FPlate1.combinations[0].result.kT_Mx.h0s * 1000);
                FindAndReplace(wordApp, "#h0sc_x", FPlate1.combinations[0].result.kT_Mx.h0sc * 1000);
                FindAndReplace(wordApp, "#ksi_r_x", Math.Round(FPlate1.combinations[0].result.kT_Mx.ksi_r, 5));
                FindAndReplace(wordApp, "#ksi_x", Math.Round(FPlate1.combinations[0].result.kT_Mx.ksi, 5));
                FindAndReplace(wordApp, "#ar_x", Math.Round(FPlate1.combinations[0].result.kT_Mx.ar, 5));
                FindAndReplace(wordApp, "#Asctr_x", Math.Round(FPlate1.combinations[0].result.kT_Mx.Asc_tr * 10000, 3));

                // Exactly one of three template blocks survives: Asc_tr below 0, Asc_tr above Asc,
                // or the range in between. For the kept block the plain-text replacements strip
                // only its bracketed markers, leaving the block's text.
                if (FPlate1.combinations[0].result.kT_Mx.Asc_tr < 0)
                {
                    FindAndReplace(wordApp, "[Asctr_less_0_x]", "");
                    FindAndReplace(wordApp, "[Asctr_less_0_x]", "");
                    // With wildcards on, the backslashes make the brackets literal and (?@)
                    // matches one or more characters. The pattern therefore removes an opening
                    // marker, a closing marker and the text between them, deleting the whole
                    // unused block.
                    FindAndReplace(wordApp, "(\\[Asctr_normal_x\\])(?@)(\\[Asctr_normal_x\\])", "", matchWildCards: true);
                    FindAndReplace(wordApp, "(\\[Asctr_more_Asc_x\\])(?@)(\\[Asctr_more_Asc_x\\])", "", matchWildCards: true);
                }
                else if (FPlate1.combinations[0].result.kT_Mx.Asc_tr > FPlate1.combinations[0].result.kT_Mx.Asc)
                {
                    FindAndReplace(wordApp, "[Asctr_more_Asc_x]", "");
                    FindAndReplace(wordApp, "[Asctr_more_Asc_x]", "");
                    FindAndReplace(wordApp, "(\\[Asctr_less_0_x\\])(?@)(\\[Asctr_less_0_x\\])", "", matchWildCards: true);
                    FindAndReplace(wordApp, "(\\[Asctr_normal_x\\])(?@)(\\[Asctr_normal_x\\])", "", matchWildCards: true);
                }
                else
                {
                    FindAndReplace(wordApp, "[Asctr_normal_x]", "");
                    FindAndReplace(wordApp, "[Asctr_normal_x]", "");
                    FindAndReplace(wordApp, "(\\[Asctr_less_0_x\\])(?@)(\\[Asctr_less_0_x\\])", "", matchWildCards: true);
                    FindAndReplace(wordApp, "(\\[Asctr_more_Asc_x\\])(?@)(\\[Asctr_more_Asc_x\\])", "", matchWildCards: true);
                }

                // Equality of ksi and ksi_r takes the else branch, so the "less" block is kept
                // when they are equal.
                if (FPlate1.combinations[0].result.kT_Mx.ksi > FPlate1.combinations[0].result.kT_Mx.ksi_r)
                {
                    FindAndReplace(wordApp, "[ksi_more_ksir_x]", "");
                    FindAndReplace(wordApp, "[ksi_more_ksir_x]", "");
                    FindAndReplace(wordApp, "(\\[ksi_less_ksir_x\\])(?@)(\\[ksi_less_ksir_x\\])", "", matchWildCards: true);
                }
                else
                {
                    FindAndReplace(wordApp, "[ksi_less_ksir_x]", "");
                    FindAndReplace(wordApp, "[ksi_less_ksir_x]", "");
                    FindAndReplace(wordApp, "(\\[ksi_more_ksir_x\\])(?@)(\\[ksi_more_ksir_x\\])", "", matchWildCards: true);
                }

                FindAndReplace(wordApp, "#x_x", Math.Round(FPlate1.combinations[0].result.kT_Mx.x * 1000, 3));
                FindAndReplace(wordApp, "#Mb_x", Math.Round(FPlate1.combinations[0].result.kT_Mx.Mb / 9.80665e-3, 3));
                FindAndReplace(wordApp, "#Msc_x", Math.Round(FPlate1.combinations[0].result.kT_Mx.Msc / 9.80665e-3, 3));
                FindAndReplace(wordApp, "#Ms_x", Math.Round(FPlate1.combinations[0].result.kT_Mx.Ms / 9.80665e-3, 3));
                FindAndReplace(wordApp, "#kT_Mx", FPlate1.combinations[0].result.kT_Mx.value);

                // The pass threshold is inclusive: a coefficient of 1.05 gets the passing text,
                // 1.06 the negated one.
                if (FPlate1.combinations[0].result.kT_Mx.value <= 1.05)
                {
                FindAndReplace(wordApp, "#ОБЕСПЕЧЕНА_x", "ОБЕСПЕЧЕНА");
                }
                else
                {
                    FindAndReplace(wordApp, "#ОБЕСПЕЧЕНА_x", "НЕ ОБЕСПЕЧЕНА");
                }

                FindAndReplace(wordApp, "#As_S_y", FPlate1.combinations[0].result.kT_My.As * 10000);
                FindAndReplace(wordApp, "#as_y", FPlate1.combinations[0].result.kT_My.aS * 1000);
                FindAndReplace(wordApp, "#As_R_y", FPlate1.combinations[0].result.kT_My.Rs);
                FindAndReplace(wordApp, "#Asc_S_y", FPlate1.combinations[0].result.kT_My.Asc * 10000);
                FindAndReplace(wordApp, "#asc_y", FPlate1.combinations[0].result.kT_My.asc * 1000);
                FindAndReplace(wordApp, "#Asc_R_y", FPlate1.combinations[0].result.kT_My.Rsc);
                FindAndReplace(wordApp, "#h0s_y", FPlate1.combinations[0].result.kT_My.h0s * 1000);
                FindAndReplace(wordApp, "#h0sc_y", FPlate1.combinations[0].result.kT_My.h0sc * 1000);
                FindAndReplace(wordApp, "#ksi_r_y", Math.Round(FPlate1.combinations[0].result.kT_My.ksi_r, 5));
                FindAndReplace(wordApp, "#ksi_y", Math.Round(FPlate1.combinations[0].result.kT_My.ksi, 5));
                FindAndReplace(wordApp, "#ar_y", Math.Round(FPlate1.combinations[0].result.kT_My.ar, 5));
                FindAndReplace(wordApp, "#Asctr_y", Math.Round(FPlate1.combinations[0].result.kT_My.Asc_tr * 10000, 3));

                if (FPlate1.combinations[0].result.kT_My.Asc_tr < 0)
                {
                    FindAndReplace(wordApp, "[Asctr_less_0_y]", "");
                    FindAndReplace(wordApp, "[Asctr_less_0_y]", "");
                    FindAndReplace(wordApp, "(\\[Asctr_normal_y\\])(?@)(\\[Asctr_normal_y\\])", "", matchWildCards: true);
                    FindAndReplace(wordApp, "(\\[Asctr_more_Asc_y\\])(?@)(\\[Asctr_more_Asc_y\\])", "", matchWildCards: true);
                }
                else if (FPlate1.combinations[0].result.kT_My.Asc_tr > FPlate1.combinations[0].result.kT_My.Asc)
                {
                    FindAndReplace(wordApp, "[Asctr_more_Asc_y]", "");
                    FindAndReplace(wordApp, "[Asctr_more_Asc_y]", "");
                    FindAndReplace(wordApp, "(\\[Asctr_less_0_y\\])(?@)(\\[Asctr_less_0_y\\])", "", matchWildCards: true);
                    FindAndReplace(wordApp, "(\\[Asctr_normal_y\\])(?@)(\\[Asctr_normal_y\\])", "", matchWildCards: true);
                }
                else
                {
                    FindAndReplace(wordApp, "[Asctr_normal_y]", "");
                    FindAndReplace(wordApp, "[Asctr_normal_y]", "");
                    FindAndReplace(wordApp, "(\\[Asctr_less_0_y\\])(?@)(\\[Asctr_less_0_y\\])", "", matchWildCards: true);
                    FindAndReplace(wordApp, "(\\[Asctr_more_Asc_y\\])(?@)(\\[Asctr_more_Asc_y\\])", "", matchWildCards: true);
                }

                if (FPlate1.combinations[0].result.kT_My.ksi > FPlate1.combinations[0].result.kT_My.ksi_r)
                {
                    FindAndReplace(wordApp, "[ksi_more_ksir_y]", "");
                    FindAndReplace(wordApp, "[ksi_more_ksir_y]", "");
                    FindAndReplace(wordApp, "(\\[ksi_less_ksir_y\\])(?@)(\\[ksi_less_ksir_y\\])", "", matchWildCards: true);
                }
                else
                {
                    FindAndReplace(wordApp, "[ksi_less_ksir_y]", "");
                    FindAndReplace(wordApp, "[ksi_less_ksir_y]", "");
                    FindAndReplace(wordApp, "(\\[ksi_more_ksir_y\\])(?@)(\\[ksi_more_ksir_y\\])", "", matchWildCards: true);
                }

                FindAndReplace(wordApp, "#x_y", Math.Round(FPlate1.combinations[0].result.kT_My.x * 1000, 3));
                FindAndReplace(wordApp, "#Mb_y", Math.Round(FPlate1.combinations[0].result.kT_My.Mb / 9.80665e-3, 3));
                FindAndReplace(wordApp, "#Msc_y", Math.Round(FPlate1.combinations[0].result.kT_My.Msc / 9.80665e-3, 3));
                FindAndReplace(wordApp, "#Ms_y", Math.Round(FPlate1.combinations[0].result.kT_My.Ms / 9.80665e-3, 3));
                FindAndReplace(wordApp, "#kT_My", FPlate1.combinations[0].result.kT_My.value);

                if (FPlate1.combinations[0].result.kT_My.value <= 1.05)
                {
                    FindAndReplace(wordApp, "#ОБЕСПЕЧЕНА_y", "ОБЕСПЕЧЕНА");
                }
                else
                {
                    FindAndReplace(wordApp, "#ОБЕСПЕЧЕНА_y", "НЕ ОБЕСПЕЧЕНА");
                }

                Microsoft.Win32.SaveFileDialog dlg = new Microsoft.Win32.SaveFileDialog();
                dlg.Title = "Сохранение отчёта";
                dlg.Filter = "Word документ (*.docx)|*.docx";
                // The suggested file name ends with a timestamp whose hyphens and underscore keep
                // it free of characters that are not allowed in file names.
                dlg.FileName = $"Расчет огнестойкости плоской плиты {DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss")}";
                if (dlg.ShowDialog() == true)
                {
                    string path = dlg.FileName;
                    // An empty path after an accepted dialog skips saving; the document is still
                    // closed below.
                    if (path.Length > 0)
                    {
                        Object saveFile = path;
                        doc.SaveAs(ref saveFile);
                    }
                }
                // Closing with vFalse discards the document without prompting, whether or not it
                // was saved under a new name above.
                doc.Close(ref vFalse, ref missing, ref missing);
            }
            catch (Exception ex)
            {
                // Any exception from file I/O or Word is reduced to its message; the finally block
                // still runs afterwards.
                MessageBox.Show(ex.Message);
            }
            finally
            {
                // Word is quit and the recursive delete runs even after an exception from Word,
                // removing the temporary template copy.
                if (wordApp != null) wordApp.Quit(ref vFalse, ref missing, ref missing);
                // Recursive delete removes the template copy along with the folder; it runs after
                // Quit.
                ReportTemplateDirectory.Delete(true);
            }
        }
        /// <summary>
        /// Each call replaces every whole-word match in the document, searching forward and
        /// wrapping to continue from the start.
        /// </summary>
        private void FindAndReplace(Microsoft.Office.Interop.Word._Application application, object findText, object replaceWithText, object matchWildCards = null)
        {
            object matchCase = false;
            object matchWholeWord = true;
            object matchSoundsLike = false;
            object matchAllWordForms = false;
            object forward = true;
            object format = false;
            object matchKashida = false;
            object matchDiacritics = false;
            object matchAlefHamza = false;
            object matchControl = false;
            // 2 requests replace-all and 1 continues the search from the document start, matching
            // Word's replace and wrap enumerations.
            object replace = 2;
            object wrap = 1;
            // Find runs on the application's current Selection, so it acts on whichever document
            // is active, here the one created from the template.
            application.Selection.Find.Execute(
                ref findText, ref matchCase,
                ref matchWholeWord, ref matchWildCards, ref matchSoundsLike,
                ref matchAllWordForms, ref forward, ref wrap,
                ref format, ref replaceWithText, ref replace,
                ref matchKashida, ref matchDiacritics, ref matchAlefHamza,
                ref matchControl);
        }
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// CallerMemberName fills prop with the calling member's name when none is given;
        /// currentCombination passes its name explicitly through nameof.
        /// </summary>
        public void OnPropertyChanged([CallerMemberName]string prop = "")
        {
            // A null check guards the case of no subscribers, when invoking the event directly
            // would throw.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(prop));
            }
        }

        private void BackToMenu_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Depth-first walk of the visual tree that returns false at the first element with a
        /// validation error and true only if none is found.
        /// </summary>
        public bool IsValid(DependencyObject parent)
        {
            // The element itself is checked before its children, so an error on a container stops
            // the walk without visiting below it.
            if (Validation.GetHasError(parent))
                return false;

            // Only visual children are visited, so elements not currently in the visual tree are
            // not checked.
            for (int i = 0; i != VisualTreeHelper.GetChildrenCount(parent); ++i)
            {
                var child = VisualTreeHelper.GetChild(parent, i);
                if (!IsValid(child)) { return false; }
            }

            return true;
        }
    }
}
