/*
 * Runs a window that edits a Wall model through data binding, checks the bound inputs, starts the
 * computation and exports the results as a Word report. The constructor makes Wall1 the
 * DataContext and selects its first combination. Reinforcement fields open a SetReinforcement
 * dialog, and its result is written straight into the bound Combination. Compute_Click calls
 * IsValid on the visual tree before Wall1.Compute. Report_Click does not run that check: it copies
 * an embedded template to a temp folder, fills markers and drops unchosen text blocks through
 * FindAndReplace, and offers to save the result, using values from the first combination only.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using System.Windows.Data;
using System.Windows.Media;
using Microsoft.Win32;
using System.Reflection;
using System.Runtime.CompilerServices;
using Microsoft.Office.Interop.Word;
using Farro.Model;
using Farro.Properties;
using Label = System.Windows.Controls.Label;
using TextBox = System.Windows.Controls.TextBox;
using Window = System.Windows.Window;
using Application = Microsoft.Office.Interop.Word.Application;

namespace Farro
{
    public partial class WallWindow : Window, INotifyPropertyChanged
    {
        /// <summary>
        /// Holds the value exposed by currentCombination; it starts as the first entry of
        /// Wall1.combinations.
        /// </summary>
        private object _currentCombination;
        /// <summary>
        /// Every assignment raises PropertyChanged with the name "currentCombination", even when
        /// the value has not changed.
        /// </summary>
        public object currentCombination
        {
            get { return _currentCombination; }
            set
            {
                _currentCombination = value;
                OnPropertyChanged();
            }
        }
        /// <summary>
        /// The single model instance for this window: it is the DataContext, the target of Compute
        /// and the only source of report values.
        /// </summary>
        private Wall Wall1 = new Wall();

        public WallWindow()
        {
            InitializeComponent();
            // DataContext is set after InitializeComponent so the XAML bindings resolve against
            // Wall1.
            DataContext = Wall1;
            // Assumes combinations has at least one entry; with an empty list the indexer throws
            // and the window is never constructed.
            currentCombination = Wall1.combinations[0];
        }


        /// <summary>
        /// Handles a TextBox whose Text is bound into a Combination. It shows SetReinforcement
        /// modally over this window and, only when the dialog returns true, writes the dialog's
        /// result into the reinforcement field the box is bound to. The field is chosen by
        /// ResolvedSourcePropertyName, the last property of the binding path, so a path ending in
        /// As1S updates reinforcement.As1S.
        /// </summary>
        private void set_reinforcement(object sender, RoutedEventArgs e)
        {
            // The sender must be a TextBox with a Text binding, because the steps below read its
            // binding expression and data item.
            TextBox t = sender as TextBox;
            var c = new SetReinforcement();
            c.Owner = GetWindow(this);
            if (c.ShowDialog() == true)
            {
                BindingExpression expr = t.GetBindingExpression(TextBox.TextProperty);
                // The comparison is by exact type, so a data item of any other class, including
                // one derived from Combination, is skipped.
                if (expr.DataItem.GetType() == typeof(Combination))
                {
                    Combination Comb = expr.DataItem as Combination;
                    // Names other than the ten listed leave the model untouched. Each stored value
                    // is the dialog result divided by 10000, the inverse of the multiplication by
                    // 10000 that Report_Click applies to As1S to As4S. For example, a result of
                    // 12.56 is stored as 0.001256 and is reported as 12.56 again.
                    switch (expr.ResolvedSourcePropertyName)
                    {
                        case "As1S":
                            Comb.reinforcement.As1S = c.result / 10000;
                            break;
                        case "As2S":
                            Comb.reinforcement.As2S = c.result / 10000;
                            break;
                        case "As3S":
                            Comb.reinforcement.As3S = c.result / 10000;
                            break;
                        case "As4S":
                            Comb.reinforcement.As4S = c.result / 10000;
                            break;
                        case "Au1S":
                            Comb.reinforcement.Au1S = c.result / 10000;
                            break;
                        case "Au2S":
                            Comb.reinforcement.Au2S = c.result / 10000;
                            break;
                        case "Au3S":
                            Comb.reinforcement.Au3S = c.result / 10000;
                            break;
                        case "Au4S":
                            Comb.reinforcement.Au4S = c.result / 10000;
                            break;
                        case "Asw1S":
                            Comb.reinforcement.Asw1S = c.result / 10000;
                            break;
                        case "Asw2S":
                            Comb.reinforcement.Asw2S = c.result / 10000;
                            break;
                    }
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// CallerMemberName fills prop with the calling member's name, so property setters call
        /// this without arguments. The null check skips raising the event when nothing is
        /// subscribed.
        /// </summary>
        public void OnPropertyChanged([CallerMemberName]string prop = "")
        {
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(prop));
        }

        /// <summary>
        /// Refuses to compute while any element in the window's visual tree reports a validation
        /// error, and shows a message asking the user to check the input data. Otherwise
        /// Wall1.Compute runs synchronously inside the click.
        /// </summary>
        private void Compute_Click(object sender, RoutedEventArgs e)
        {
            if (IsValid(_WallWindow) == false)
            {
                System.Windows.MessageBox.Show("Пожалуйста, проверьте исходные данные. Некоторые из них некорректны.");
                return;
            }
            Wall1.Compute();
        }

        private void Report_Click(object sender, RoutedEventArgs e)
        {
            // GetTempPath ends with a separator, so this yields a Farro folder inside the user's
            // temp directory, and the template file sits directly in that folder.
            string tempPath = Path.GetTempPath() + "Farro";
            string wordPath = tempPath + "\\wall_report_template.docx";

            DirectoryInfo directoryInfo = new DirectoryInfo(tempPath);
            // Missing.Value fills optional COM parameters. doNotSaveChanges is passed by reference
            // to both Close and Quit so that Word discards unsaved edits.
            object missingValue = System.Reflection.Missing.Value;
            object doNotSaveChanges = false;
            Application application = null;
            try
            {
                // The template is extracted only when the folder is missing. The finally block
                // deletes the folder after every export, so each export normally starts without it
                // and writes a fresh copy.
                if (!directoryInfo.Exists)
                {
                    directoryInfo.Create();
                    File.WriteAllBytes(wordPath, Properties.Resources.wall_report_template);
                }

                // Starts a new Word instance. It is assigned to the outer variable so the finally
                // block can quit it even if a later step throws.
                application = new Application();

                object wordTemplate = wordPath;
                // Adding a document with the template path creates a new unsaved document from it
                // and makes it the active document. Every FindAndReplace acts through
                // application.Selection, which therefore works on this document.
                Document document = application.Documents.Add(ref wordTemplate, ref missingValue,
                                                        ref missingValue, ref missingValue);

                // Plain markers are replaced by values. Lengths are multiplied by 1000 before
                // printing, so h = 0.2 prints as 200; _LkL is the product L × kL, scaled the same
                // way.
                FindAndReplace(application, "_Name", Wall1.Name);
                FindAndReplace(application, "_REI", Wall1.REI.ToString());
                FindAndReplace(application, "_h", (Wall1.h * 1000).ToString());
                FindAndReplace(application, "_LkL", (Wall1.L * Wall1.kL * 1000).ToString());

                FindAndReplace(application, "_concrete_type", Wall1.concrete.Type);
                FindAndReplace(application, "_concrete_class", Wall1.concrete.Class);
                FindAndReplace(application, "_rebarlong_class", Wall1.rebar_long_class);
                FindAndReplace(application, "_rebarcross_class", Wall1.rebar_cross_class);

                FindAndReplace(application, "_a1", Wall1.a1 * 1000);
                FindAndReplace(application, "_a2", Wall1.a2 * 1000);
                FindAndReplace(application, "_a3", Wall1.a3 * 1000);
                FindAndReplace(application, "_a4", Wall1.a4 * 1000);

                // Areas are read from the first combination and multiplied by 10000. The As1 to
                // As4 T and RsT values are printed as stored.
                FindAndReplace(application, "_As1_S", Wall1.combinations[0].reinforcement.As1S * 10000);
                FindAndReplace(application, "_As2_S", Wall1.combinations[0].reinforcement.As2S * 10000);
                FindAndReplace(application, "_As3_S", Wall1.combinations[0].reinforcement.As3S * 10000);
                FindAndReplace(application, "_As4_S", Wall1.combinations[0].reinforcement.As4S * 10000);

                FindAndReplace(application, "_As1_T", Wall1.As1.T);
                FindAndReplace(application, "_As2_T", Wall1.As2.T);
                FindAndReplace(application, "_As3_T", Wall1.As3.T);
                FindAndReplace(application, "_As4_T", Wall1.As4.T);

                FindAndReplace(application, "_As1_R", Wall1.As1.RsT);
                FindAndReplace(application, "_As2_R", Wall1.As2.RsT);
                FindAndReplace(application, "_As3_R", Wall1.As3.RsT);
                FindAndReplace(application, "_As4_R", Wall1.As4.RsT);

                FindAndReplace(application, "_at1", Wall1.at1 * 1000);

                // Forces are divided by 9.80665e-3 before printing, so a stored value of
                // 9.80665e-3 prints as 1.
                FindAndReplace(application, "_force_Ny", Wall1.combinations[0].force_norm_full.Ny / 9.80665e-3);
                FindAndReplace(application, "_force_Mx", Wall1.combinations[0].force_norm_full.Mx / 9.80665e-3);
                FindAndReplace(application, "_force_My", Wall1.combinations[0].force_norm_full.My / 9.80665e-3);

                // Markers starting with # report the x-direction check kT_Mx of the first
                // combination. ksi, ksi_r and ar are rounded to 5 decimals, and Asc_tr is rounded
                // to 3 decimals after scaling.
                FindAndReplace(application, "#As_S_x", Wall1.combinations[0].result.kT_Mx.As * 10000);
                FindAndReplace(application, "#as_x", Wall1.combinations[0].result.kT_Mx.aS * 1000);
                FindAndReplace(application, "#As_R_x", Wall1.combinations[0].result.kT_Mx.Rs);
                FindAndReplace(application, "#Asc_S_x", Wall1.combinations[0].result.kT_Mx.Asc * 10000);
                FindAndReplace(application, "#asc_x", Wall1.combinations[0].result.kT_Mx.asc * 1000);
                FindAndReplace(application, "#Asc_R_x", Wall1.combinations[0].result.kT_Mx.Rsc);
                FindAndReplace(application, "#h0s_x", Wall1.combinations[0].result.kT_Mx.h0s * 1000);
                FindAndReplace(application, "#h0sc_x", Wall1.combinations[0].result.kT_Mx.h0sc * 1000);
                FindAndReplace(application, "#ksi_r_x", Math.Round(Wall1.combinations[0].result.kT_Mx.ksi_r, 5));
                FindAndReplace(application, "#ksi_x", Math.Round(Wall1.combinations[0].result.kT_Mx.ksi, 5));
                FindAndReplace(application, "#ar_x", Math.Round(Wall1.combinations[0].result.kT_Mx.ar, 5));
                FindAndReplace(application, "#Asctr_x", Math.Round(Wall1.combinations[0].result.kT_Mx.Asc_tr * 10000, 3));

                // Exactly one of three template blocks survives, chosen by Asc_tr: below zero,
                // above Asc, or otherwise normal. For the kept block, the literal bracketed
                // markers are removed without wildcards, so the brackets are plain text and the
                // block's body stays. For each other block, a wildcard pattern deletes the opening
                // marker, the text after it and the closing marker. Example: Asc_tr = 0 with Asc =
                // 0 is neither below zero nor greater than Asc, so the normal block stays.
                if (Wall1.combinations[0].result.kT_Mx.Asc_tr < 0)
                {
                    FindAndReplace(application, @"[Asctr_less_0_x]", "");
                    FindAndReplace(application, @"[Asctr_less_0_x]", "");
                    // In Word wildcard syntax the brackets must be escaped with a backslash, and
                    // ?@ matches one or more characters between the two markers.
                    FindAndReplace(application, @"(\[Asctr_normal_x\])(?@)(\[Asctr_normal_x\])", "", matchWildCards: true);
                    FindAndReplace(application, @"(\[Asctr_more_Asc_x\])(?@)(\[Asctr_more_Asc_x\])", "", matchWildCards: true);
                }
                else if (Wall1.combinations[0].result.kT_Mx.Asc_tr > Wall1.combinations[0].result.kT_Mx.Asc)
                {
                    FindAndReplace(application, @"[Asctr_more_Asc_x]", "");
                    FindAndReplace(application, @"[Asctr_more_Asc_x]", "");
                    FindAndReplace(application, @"(\[Asctr_less_0_x\])(?@)(\[Asctr_less_0_x\])", "", matchWildCards: true);
                    FindAndReplace(application, @"(\[Asctr_normal_x\])(?@)(\[Asctr_normal_x\])", "", matchWildCards: true);
                }
                else
                {
                    FindAndReplace(application, @"[Asctr_normal_x]", "");
                    FindAndReplace(application, @"[Asctr_normal_x]", "");
                    FindAndReplace(application, @"(\[Asctr_less_0_x\])(?@)(\[Asctr_less_0_x\])", "", matchWildCards: true);
                    FindAndReplace(application, @"(\[Asctr_more_Asc_x\])(?@)(\[Asctr_more_Asc_x\])", "", matchWildCards: true);
                }

                // The choice depends on ksi against ksi_r: a strictly greater ksi keeps the more
                // block, while equal values keep the less block.
                if (Wall1.combinations[0].result.kT_Mx.ksi > Wall1.combinations[0].result.kT_Mx.ksi_r)
                {
                    FindAndReplace(application, @"[ksi_more_ksir_x]", "");
                    FindAndReplace(application, @"[ksi_more_ksir_x]", "");
                    FindAndReplace(application, @"(\[ksi_less_ksir_x\])(?@)(\[ksi_less_ksir_x\])", "", matchWildCards: true);
                }
                else
                {
                    FindAndReplace(application, @"[ksi_less_ksir_x]", "");
                    FindAndReplace(application, @"[ksi_less_ksir_x]", "");
                    FindAndReplace(application, @"(\[ksi_more_ksir_x\])(?@)(\[ksi_more_ksir_x\])", "", matchWildCards: true);
                }

                // x is scaled by 1000 and moments are divided by 9.80665e-3, each rounded to 3
                // decimals. kT_Mx.value is printed unrounded.
                FindAndReplace(application, "#x_x", Math.Round(Wall1.combinations[0].result.kT_Mx.x * 1000, 3));
                FindAndReplace(application, "#Mb_x", Math.Round(Wall1.combinations[0].result.kT_Mx.Mb / 9.80665e-3, 3));
                FindAndReplace(application, "#Msc_x", Math.Round(Wall1.combinations[0].result.kT_Mx.Msc / 9.80665e-3, 3));
                FindAndReplace(application, "#Ms_x", Math.Round(Wall1.combinations[0].result.kT_Mx.Ms / 9.80665e-3, 3));
                FindAndReplace(application, "#kT_Mx", Wall1.combinations[0].result.kT_Mx.value);

                // The threshold is inclusive: a value of 1.05 prints ОБЕСПЕЧЕНА, while 1.06 prints
                // НЕ ОБЕСПЕЧЕНА.
                if (Wall1.combinations[0].result.kT_Mx.value <= 1.05)
                {
                    FindAndReplace(application, @"#ОБЕСПЕЧЕНА_x", "ОБЕСПЕЧЕНА");
                }
                else
                {
                    FindAndReplace(application, @"#ОБЕСПЕЧЕНА_x", "НЕ ОБЕСПЕЧЕНА");
                }

                // The y-direction section repeats the x-direction steps with kT_Ny and adds the
                // #e_y marker, rounded to 5 decimals.
                FindAndReplace(application, "#As_S_y", Wall1.combinations[0].result.kT_Ny.As * 10000);
                FindAndReplace(application, "#as_y", Wall1.combinations[0].result.kT_Ny.aS * 1000);
                FindAndReplace(application, "#As_R_y", Wall1.combinations[0].result.kT_Ny.Rs);
                FindAndReplace(application, "#Asc_S_y", Wall1.combinations[0].result.kT_Ny.Asc * 10000);
                FindAndReplace(application, "#asc_y", Wall1.combinations[0].result.kT_Ny.asc * 1000);
                FindAndReplace(application, "#Asc_R_y", Wall1.combinations[0].result.kT_Ny.Rsc);
                FindAndReplace(application, "#h0s_y", Wall1.combinations[0].result.kT_Ny.h0s * 1000);
                FindAndReplace(application, "#h0sc_y", Wall1.combinations[0].result.kT_Ny.h0sc * 1000);
                FindAndReplace(application, "#ksi_r_y", Math.Round(Wall1.combinations[0].result.kT_Ny.ksi_r, 5));
                FindAndReplace(application, "#ksi_y", Math.Round(Wall1.combinations[0].result.kT_Ny.ksi, 5));
                FindAndReplace(application, "#ar_y", Math.Round(Wall1.combinations[0].result.kT_Ny.ar, 5));
                FindAndReplace(application, "#Asctr_y", Math.Round(Wall1.combinations[0].result.kT_Ny.Asc_tr * 10000, 3));

                // Uses the same three-way block selection as the x direction, applied to kT_Ny.
                if (Wall1.combinations[0].result.kT_Ny.Asc_tr < 0)
                {
                    FindAndReplace(application, @"[Asctr_less_0_y]", "");
                    FindAndReplace(application, @"[Asctr_less_0_y]", "");
                    FindAndReplace(application, @"(\[Asctr_normal_y\])(?@)(\[Asctr_normal_y\])", "", matchWildCards: true);
                    FindAndReplace(application, @"(\[Asctr_more_Asc_y\])(?@)(\[Asctr_more_Asc_y\])", "", matchWildCards: true);
                }
                else if (Wall1.combinations[0].result.kT_Ny.Asc_tr > Wall1.combinations[0].result.kT_Ny.Asc)
                {
                    FindAndReplace(application, @"[Asctr_more_Asc_y]", "");
                    FindAndReplace(application, @"[Asctr_more_Asc_y]", "");
                    FindAndReplace(application, @"(\[Asctr_less_0_y\])(?@)(\[Asctr_less_0_y\])", "", matchWildCards: true);
                    FindAndReplace(application, @"(\[Asctr_normal_y\])(?@)(\[Asctr_normal_y\])", "", matchWildCards: true);
                }
                else
                {
                    FindAndReplace(application, @"[Asctr_normal_y]", "");
                    FindAndReplace(application, @"[Asctr_normal_y]", "");
                    FindAndReplace(application, @"(\[Asctr_less_0_y\])(?@)(\[Asctr_less_0_y\])", "", matchWildCards: true);
                    FindAndReplace(application, @"(\[Asctr_more_Asc_y\])(?@)(\[Asctr_more_Asc_y\])", "", matchWildCards: true);
                }

                // As in the x direction, equal ksi and ksi_r keep the less block.
                if (Wall1.combinations[0].result.kT_Ny.ksi > Wall1.combinations[0].result.kT_Ny.ksi_r)
                {
                    FindAndReplace(application, @"[ksi_more_ksir_y]", "");
                    FindAndReplace(application, @"[ksi_more_ksir_y]", "");
                    FindAndReplace(application, @"(\[ksi_less_ksir_y\])(?@)(\[ksi_less_ksir_y\])", "", matchWildCards: true);
                }
                else
                {
                    FindAndReplace(application, @"[ksi_less_ksir_y]", "");
                    FindAndReplace(application, @"[ksi_less_ksir_y]", "");
                    FindAndReplace(application, @"(\[ksi_more_ksir_y\])(?@)(\[ksi_more_ksir_y\])", "", matchWildCards: true);
                }

                FindAndReplace(application, "#x_y", Math.Round(Wall1.combinations[0].result.kT_Ny.x * 1000, 3));
                FindAndReplace(application, "#Mb_y", Math.Round(Wall1.combinations[0].result.kT_Ny.Mb / 9.80665e-3, 3));
                FindAndReplace(application, "#Msc_y", Math.Round(Wall1.combinations[0].result.kT_Ny.Msc / 9.80665e-3, 3));
                FindAndReplace(application, "#Ms_y", Math.Round(Wall1.combinations[0].result.kT_Ny.Ms / 9.80665e-3, 3));
                FindAndReplace(application, "#e_y", Math.Round(Wall1.combinations[0].result.kT_Ny.e, 5));
                FindAndReplace(application, "#kT_Ny", Wall1.combinations[0].result.kT_Ny.value);

                // Uses the same inclusive 1.05 threshold as the x verdict.
                if (Wall1.combinations[0].result.kT_Ny.value <= 1.05)
                {
                    FindAndReplace(application, @"#ОБЕСПЕЧЕНА_y", "ОБЕСПЕЧЕНА");
                }
                else
                {
                    FindAndReplace(application, @"#ОБЕСПЕЧЕНА_y", "НЕ ОБЕСПЕЧЕНА");
                }

                // The suggested file name includes the current time to the second, so repeated
                // exports to one folder get distinct defaults. Cancelling the dialog skips SaveAs,
                // but the document is still closed below.
                SaveFileDialog dialog = new SaveFileDialog();
                dialog.Title = "Сохранение отчёта";
                dialog.Filter = "Word документ (*.docx)|*.docx";
                dialog.FileName = $"Расчет огнестойкости стены {DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss")}";
                if (dialog.ShowDialog() == true)
                {
                    var fileName = dialog.FileName;
                    if (fileName.Length > 0)
                    {
                        object savePath = fileName;
                        // Only the path is given; every other SaveAs option is Type.Missing, which
                        // leaves it at Word's defaults.
                        document.SaveAs(ref savePath, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                                Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                                Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                    }
                }

                // Closes the document without saving; if the user chose a path, the filled
                // document has already been written by SaveAs.
                document.Close(ref doNotSaveChanges, ref missingValue, ref missingValue);
            }
            catch (Exception exception)
            {
                // Any error from Word or the file system is shown to the user as its message text,
                // and the finally block still runs.
                MessageBox.Show(exception.Message);
            }
            finally
            {
                // Word is quit and Delete(true) removes the folder and everything in it. Both run
                // whether the export succeeded or threw.
                if (application != null) application.Quit(ref doNotSaveChanges, ref missingValue, ref missingValue);
                directoryInfo.Delete(true);
            }
        }

        /// <summary>
        /// Runs one Word Find.Execute on the active document's selection and replaces every match
        /// of findText with replaceWithText. Arguments are boxed objects passed by reference, as
        /// the COM signature needs, so callers can pass strings or numbers. matchWildCards is
        /// forwarded unchanged, and callers set it to true only for the block-deletion patterns.
        /// </summary>
        private void FindAndReplace(Microsoft.Office.Interop.Word.Application application,
                            object findText,
                            object replaceWithText,
                            object matchWildCards = null)
        {

            // Case is ignored, whole-word matching is on and the search runs forward; the other
            // matching options are off.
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
            // 2 is replace all, and 1 wraps the search on past the end of the document.
            object replace = 2;
            object wrap = 1;
            //after such preparation there's code of Find procedure itself:
            application.Selection.Find.Execute(ref findText, ref matchCase,
                                         ref matchWholeWord,
                                         ref matchWildCards,
                                         ref matchSoundsLike,
                                         ref matchAllWordForms,
                                         ref forward,
                                         ref wrap,
                                         ref format,
                                         ref replaceWithText,
                                         ref replace, ref matchKashida,
                                         ref matchDiacritics,
                                         ref matchAlefHamza,
                                         ref matchControl);

        }

        private void BackToMenu_Click(object sender, RoutedEventArgs e)
        {
            // Closing the window discards this window's Wall1 instance together with its inputs
            // and results.
            Close();
        }


        /// <summary>
        /// Walks the visual tree depth-first from parent. It checks each element before its
        /// children and returns false at the first one whose attached Validation.HasError is set,
        /// or true if none is found. Only elements present in the visual tree are visited, so
        /// controls that are not currently realised are not checked.
        /// </summary>
        public bool IsValid(DependencyObject parent)
        {
            if (Validation.GetHasError(parent))
                return false;

            // Validate all the bindings on the children
            for (int i = 0; i != VisualTreeHelper.GetChildrenCount(parent); ++i)
            {
                DependencyObject child = VisualTreeHelper.GetChild(parent, i);
                // Returns at the first invalid child, so later siblings are not visited.
                if (!IsValid(child)) { return false; }
            }
            return true;
        }
    }
}
