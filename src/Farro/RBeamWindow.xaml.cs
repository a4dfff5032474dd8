/*
 * Hosts a WPF window that edits a rectangular beam model, runs its calculation and exports a Word
 * report. The window's data context is a Model.RBeam instance, and the window also exposes a
 * currentCombination property that raises PropertyChanged so bindings refresh. Reinforcement text
 * boxes open a SetReinforcement dialog and write its scaled result into the reinforcement of the
 * Combination the box is bound to. Compute first walks the visual tree for validation errors and
 * only then calls RBeam.Compute. The report fills a Word template through repeated
 * find-and-replace calls, using the first combination's inputs and results as they stand without
 * running the calculation itself.
 */
using System;
using System.IO;
using System.ComponentModel;
using System.Reflection;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;
using Microsoft.Office.Interop.Word;
using System.Windows.Controls;
using System.Runtime.CompilerServices;

namespace Farro
{
    public partial class RBeamWindow : System.Windows.Window, INotifyPropertyChanged
    {
        /// <summary>
        /// Backing store for currentCombination; it is typed as object, so any value can be
        /// assigned and bindings see it untyped.
        /// </summary>
        private object _currentCombination;
        /// <summary>
        /// Текущая комбинация
        /// </summary>
        public object currentCombination
        {
            get { return _currentCombination; }
            // Every assignment raises PropertyChanged, even when the same value is set again; the
            // name is passed explicitly, so CallerMemberName is not relied on here.
            set { _currentCombination = value; OnPropertyChanged("currentCombination"); }
        }

        
        /// <summary>
        /// The single beam model that the window edits, computes and reports on; the field
        /// initializer creates it before the constructor body runs, so it exists before
        /// InitializeComponent and before it becomes the DataContext.
        /// </summary>
        Model.RBeam RBeam1 = new Model.RBeam();
        public RBeamWindow()
        {
            InitializeComponent();
            // Bindings without their own source resolve against the beam model, not against the
            // window, so window properties such as currentCombination need an explicit binding
            // source.
            this.DataContext = RBeam1;
            // Starts on the first combination, which assumes the model's combinations list holds
            // at least one element after construction; otherwise the indexing throws.
            currentCombination = RBeam1.combinations[0];
        }

        /// <summary>
        /// Открытие формы армирования
        /// </summary>
        private void set_reinforcement(object sender, RoutedEventArgs e)
        {
            // The text box's own Text binding is what identifies which reinforcement value gets
            // overwritten.
            TextBox tb = sender as TextBox;
            SetReinforcement reinf = new SetReinforcement();
            // Owning the dialog by this window keeps the modal dialog tied to it rather than to
            // the desktop.
            reinf.Owner = System.Windows.Window.GetWindow(this);

            // ShowDialog blocks until the dialog closes; only an explicit true result applies the
            // value, so cancel or close (false or null) leaves the model unchanged.
            if (reinf.ShowDialog() == true)
            {
                // If the box is bound through the combination, for example with a path ending in
                // .As1S, WPF reports the starting source object as DataItem and the last path
                // segment as ResolvedSourcePropertyName, which is why the switch below writes
                // through combination.reinforcement.
                BindingExpression be = tb.GetBindingExpression(TextBox.TextProperty);
                // The exact runtime type is compared, so a subclass of Model.Combination or any
                // other bound source is ignored.
                if (be.DataItem.GetType() == typeof(Model.Combination))
                {
                    Model.Combination combination = (be.DataItem as Model.Combination);
                    
                    // Property names other than these ten fall through with no effect.
                    switch (be.ResolvedSourcePropertyName)
                    {
                        case "As1S":
                            // Every case divides the dialog result by 10000 before storing it, and
                            // the report multiplies by 10000 again: a dialog result of 3.14 is
                            // stored as 0.000314 and printed as 3.14.
                            combination.reinforcement.As1S = reinf.result / 10000;
                            break;

                        case "As2S":
                            combination.reinforcement.As2S = reinf.result / 10000;
                            break;

                        case "As3S":
                            combination.reinforcement.As3S = reinf.result / 10000;
                            break;

                        case "As4S":
                            combination.reinforcement.As4S = reinf.result / 10000;
                            break;

                        case "Au1S":
                            combination.reinforcement.Au1S = reinf.result / 10000;
                            break;

                        case "Au2S":
                            combination.reinforcement.Au2S = reinf.result / 10000;
                            break;

                        case "Au3S":
                            combination.reinforcement.Au3S = reinf.result / 10000;
                            break;

                        case "Au4S":
                            combination.reinforcement.Au4S = reinf.result / 10000;
                            break;

                        case "Asw1S":
                            combination.reinforcement.Asw1S = reinf.result / 10000;
                            break;

                        case "Asw2S":
                            combination.reinforcement.Asw2S = reinf.result / 10000;
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Выполнение расчета
        /// </summary>
        private void Compute_Click(object sender, RoutedEventArgs e)
        {
            // A validation error anywhere in the visual tree under _RBeamWindow blocks the
            // calculation, so the model is not computed while any field shows a binding error.
            if (IsValid(_RBeamWindow) == false)
            {
                System.Windows.MessageBox.Show("Пожалуйста, проверьте исходные данные. Некоторые из них некорректны.");
                return;
            }
            // Results are stored in the model, where Report_Click later reads them from
            // combinations[0].
            RBeam1.Compute();
        }


        /// <summary>
        /// Builds the report: ensures the template exists in a temp folder, opens a new Word
        /// document based on it, replaces placeholder tokens with model inputs and the first
        /// combination's results, lets the user pick where to save, then closes the document. Any
        /// exception is shown in a message box instead of propagating, and Word and the temp folder
        /// are torn down in finally either way.
        /// </summary>
        private void Report_Click(object sender, RoutedEventArgs e)
        {
            // GetTempPath ends with a directory separator, so plain concatenation yields a Farro
            // subfolder of the user's temp directory.
            string tempPath = System.IO.Path.GetTempPath() + "Farro";
            string reportPath = tempPath + "\\rbeam_report_template.docx";

            DirectoryInfo dirInfo = new DirectoryInfo(tempPath);
            // Missing.Value fills optional COM parameters that must still be passed by reference.
            object oMissing = System.Reflection.Missing.Value;
            object oFalse = false;
            // Declared outside the try so finally can quit Word even when a later step throws; it
            // stays null if starting Word fails, which the null check in finally handles.
            Microsoft.Office.Interop.Word._Application oWord = null;
            try
            {
                // The template bytes come from an embedded resource and are written only when the
                // folder is newly created; because finally deletes the folder after each export, a
                // later export normally recreates both.
                if (!dirInfo.Exists)
                {
                    dirInfo.Create();
                    File.WriteAllBytes(reportPath, Properties.Resources.rbeam_report_template);
                }

                // Start Word and open the document template.
                Microsoft.Office.Interop.Word._Document oDOC;

                oWord = new Microsoft.Office.Interop.Word.Application();
                object oTemplatePath = reportPath;
                // Documents.Add treats the path as a template, so the placeholders are edited in a
                // new unsaved document and the temp file itself is not modified.
                oDOC = oWord.Documents.Add(ref oTemplatePath, ref oMissing,
                    ref oMissing, ref oMissing);

                // заполнение данных
                FindAndReplace(oWord, "_Name", RBeam1.Name);
                FindAndReplace(oWord, "_REI", RBeam1.REI.ToString());
                // Dimensions are scaled by 1000 before printing, so 0.4 in the model appears as
                // 400.
                FindAndReplace(oWord, "_h", (RBeam1.h * 1000).ToString());
                FindAndReplace(oWord, "_b", (RBeam1.b * 1000).ToString());
                FindAndReplace(oWord, "_concrete_type", RBeam1.concrete.Type);
                FindAndReplace(oWord, "_concrete_class", RBeam1.concrete.Class);
                FindAndReplace(oWord, "_rebarlong_class", RBeam1.rebar_long_class);
                FindAndReplace(oWord, "_rebarcross_class", RBeam1.rebar_cross_class);
                // From here on, most values are passed as numbers boxed in object rather than
                // converted with ToString as in the lines above.
                FindAndReplace(oWord, "_a1", RBeam1.a1 * 1000);
                FindAndReplace(oWord, "_a2", RBeam1.a2 * 1000);
                FindAndReplace(oWord, "_a3", RBeam1.a3 * 1000);
                FindAndReplace(oWord, "_a4", RBeam1.a4 * 1000);

                // Reinforcement areas come from combinations[0] regardless of currentCombination,
                // and the factor 10000 undoes the division done in set_reinforcement.
                FindAndReplace(oWord, "_Au1_S", RBeam1.combinations[0].reinforcement.Au1S * 10000);
                FindAndReplace(oWord, "_Au2_S", RBeam1.combinations[0].reinforcement.Au2S * 10000);
                FindAndReplace(oWord, "_Au3_S", RBeam1.combinations[0].reinforcement.Au3S * 10000);
                FindAndReplace(oWord, "_Au4_S", RBeam1.combinations[0].reinforcement.Au4S * 10000);
                FindAndReplace(oWord, "_As1_S", RBeam1.combinations[0].reinforcement.As1S * 10000);
                FindAndReplace(oWord, "_As2_S", RBeam1.combinations[0].reinforcement.As2S * 10000);
                FindAndReplace(oWord, "_As3_S", RBeam1.combinations[0].reinforcement.As3S * 10000);
                FindAndReplace(oWord, "_As4_S", RBeam1.combinations[0].reinforcement.As4S * 10000);
                FindAndReplace(oWord, "_Asw1_S", RBeam1.combinations[0].reinforcement.Asw1S * 10000);
                FindAndReplace(oWord, "_Asw2_S", RBeam1.combinations[0].reinforcement.Asw2S * 10000);

                // The _T and _R groups read the beam's per-bar objects rather than any
                // combination.
                FindAndReplace(oWord, "_Au1_T", RBeam1.Au1.T);
                FindAndReplace(oWord, "_Au2_T", RBeam1.Au2.T);
                FindAndReplace(oWord, "_Au3_T", RBeam1.Au3.T);
                FindAndReplace(oWord, "_Au4_T", RBeam1.Au4.T);
                FindAndReplace(oWord, "_As1_T", RBeam1.As1.T);
                FindAndReplace(oWord, "_As2_T", RBeam1.As2.T);
                FindAndReplace(oWord, "_As3_T", RBeam1.As3.T);
                FindAndReplace(oWord, "_As4_T", RBeam1.As4.T);
                FindAndReplace(oWord, "_Asw1_T", RBeam1.Asw1.T);
                FindAndReplace(oWord, "_Asw2_T", RBeam1.Asw2.T);

                FindAndReplace(oWord, "_Au1_R", RBeam1.Au1.RsT);
                FindAndReplace(oWord, "_Au2_R", RBeam1.Au2.RsT);
                FindAndReplace(oWord, "_Au3_R", RBeam1.Au3.RsT);
                FindAndReplace(oWord, "_Au4_R", RBeam1.Au4.RsT);
                FindAndReplace(oWord, "_As1_R", RBeam1.As1.RsT);
                FindAndReplace(oWord, "_As2_R", RBeam1.As2.RsT);
                FindAndReplace(oWord, "_As3_R", RBeam1.As3.RsT);
                FindAndReplace(oWord, "_As4_R", RBeam1.As4.RsT);
                // The two Asw entries read RswT, while the other bars read RsT.
                FindAndReplace(oWord, "_Asw1_R", RBeam1.Asw1.RswT);
                FindAndReplace(oWord, "_Asw2_R", RBeam1.Asw2.RswT);

                FindAndReplace(oWord, "_at1", RBeam1.at1 * 1000);
                FindAndReplace(oWord, "_at2", RBeam1.at2 * 1000);

                // Forces and moments are divided by 0.00980665 for printing; for example 0.0980665
                // in the model prints as 10.
                FindAndReplace(oWord, "_force_My", RBeam1.combinations[0].force_norm_full.My / 0.00980665);
                FindAndReplace(oWord, "_force_Mz", RBeam1.combinations[0].force_norm_full.Mz / 0.00980665);
                FindAndReplace(oWord, "_force_Qy", RBeam1.combinations[0].force_norm_full.Qy / 0.00980665);
                FindAndReplace(oWord, "_force_Qz", RBeam1.combinations[0].force_norm_full.Qz / 0.00980665);
                // проверка на Mz
                FindAndReplace(oWord, "#As_S_z", RBeam1.combinations[0].result.kT_Mz.As * 10000);
                // Only values wrapped in Math.Round are rounded; the others print with whatever
                // precision the conversion gives.
                FindAndReplace(oWord, "#as_z", RBeam1.combinations[0].result.kT_Mz.aS * 1000);
                FindAndReplace(oWord, "#As_R_z", Math.Round(RBeam1.combinations[0].result.kT_Mz.Rs,3));
                FindAndReplace(oWord, "#Asc_S_z", RBeam1.combinations[0].result.kT_Mz.Asc * 10000);
                FindAndReplace(oWord, "#asc_z", RBeam1.combinations[0].result.kT_Mz.asc * 1000);
                FindAndReplace(oWord, "#Asc_R_z", Math.Round(RBeam1.combinations[0].result.kT_Mz.Rsc,3));
                FindAndReplace(oWord, "#h0s_z", RBeam1.combinations[0].result.kT_Mz.h0s * 1000);
                FindAndReplace(oWord, "#h0sc_z", RBeam1.combinations[0].result.kT_Mz.h0sc * 1000);
                FindAndReplace(oWord, "#ksi_r_z", Math.Round(RBeam1.combinations[0].result.kT_Mz.ksi_r, 5));
                FindAndReplace(oWord, "#ksi_z", Math.Round(RBeam1.combinations[0].result.kT_Mz.ksi, 5));
                FindAndReplace(oWord, "#ar_z", Math.Round(RBeam1.combinations[0].result.kT_Mz.ar, 5));
                // Asc_tr selects which of three alternative text sections survives: below zero,
                // above the provided Asc, or anywhere in between.
                FindAndReplace(oWord, "#Asctr_z",
                    Math.Round(RBeam1.combinations[0].result.kT_Mz.Asc_tr * 10000, 3));
                // In each branch the kept section's marker tokens are replaced with empty text so
                // its body remains, and the other two sections are erased together with their
                // markers.
                if (RBeam1.combinations[0].result.kT_Mz.Asc_tr < 0)
                {
                    FindAndReplace(oWord, "[Asctr_less_0_z]", "");
                    FindAndReplace(oWord, "[Asctr_less_0_z]", "");
                    // With wildcards on, ? matches any single character and @ repeats it one or
                    // more times, so this pattern deletes the opening marker, the text after it up
                    // to the closing marker, and the closing marker itself.
                    FindAndReplace(oWord, @"(\[Asctr_normal_z\])(?@)(\[Asctr_normal_z\])", "", true);
                    FindAndReplace(oWord, @"(\[Asctr_more_Asc_z\])(?@)(\[Asctr_more_Asc_z\])", "", true);
                }
                else if (RBeam1.combinations[0].result.kT_Mz.Asc_tr > RBeam1.combinations[0].result.kT_Mz.Asc)
                {
                    FindAndReplace(oWord, "[Asctr_more_Asc_z]", "");
                    FindAndReplace(oWord, "[Asctr_more_Asc_z]", "");
                    FindAndReplace(oWord, @"(\[Asctr_less_0_z\])(?@)(\[Asctr_less_0_z\])", "", true);
                    FindAndReplace(oWord, @"(\[Asctr_normal_z\])(?@)(\[Asctr_normal_z\])", "", true);
                }
                else
                {
                    FindAndReplace(oWord, "[Asctr_normal_z]", "");
                    FindAndReplace(oWord, "[Asctr_normal_z]", "");
                    FindAndReplace(oWord, @"(\[Asctr_less_0_z\])(?@)(\[Asctr_less_0_z\])", "", true);
                    FindAndReplace(oWord, @"(\[Asctr_more_Asc_z\])(?@)(\[Asctr_more_Asc_z\])", "", true);
                }
                // The comparison is strict: when ksi equals ksi_r, the ksi_less_ksir section is
                // the one kept.
                if (RBeam1.combinations[0].result.kT_Mz.ksi > RBeam1.combinations[0].result.kT_Mz.ksi_r)
                {
                    FindAndReplace(oWord, "[ksi_more_ksir_z]", "");
                    FindAndReplace(oWord, "[ksi_more_ksir_z]", "");
                    FindAndReplace(oWord, @"(\[ksi_less_ksir_z\])(?@)(\[ksi_less_ksir_z\])", "", true);
                }
                else
                {
                    FindAndReplace(oWord, "[ksi_less_ksir_z]", "");
                    FindAndReplace(oWord, "[ksi_less_ksir_z]", "");
                    FindAndReplace(oWord, @"(\[ksi_more_ksir_z\])(?@)(\[ksi_more_ksir_z\])", "", true);
                }
                FindAndReplace(oWord, "#x_z", Math.Round(RBeam1.combinations[0].result.kT_Mz.x * 1000, 3));
                FindAndReplace(oWord, "#Mb_z", Math.Round(RBeam1.combinations[0].result.kT_Mz.Mb / 0.00980665, 3));
                FindAndReplace(oWord, "#Msc_z", Math.Round(RBeam1.combinations[0].result.kT_Mz.Msc / 0.00980665, 3));
                FindAndReplace(oWord, "#Ms_z", Math.Round(RBeam1.combinations[0].result.kT_Mz.Ms / 0.00980665, 3));
                FindAndReplace(oWord, "#kT_Mz", RBeam1.combinations[0].result.kT_Mz.value);
                // The check passes up to and including 1.05: a value of 1.05 prints ОБЕСПЕЧЕНА,
                // while 1.06 prints НЕ ОБЕСПЕЧЕНА.
                if (RBeam1.combinations[0].result.kT_Mz.value <= 1.05)
                {
                    FindAndReplace(oWord, "#ОБЕСПЕЧЕНА_z", "ОБЕСПЕЧЕНА");
                }
                else
                {
                    FindAndReplace(oWord, "#ОБЕСПЕЧЕНА_z", "НЕ ОБЕСПЕЧЕНА");
                }

                // проверка на My
                FindAndReplace(oWord, "#As_S_y", RBeam1.combinations[0].result.kT_My.As * 10000);
                // The My block repeats the Mz block token for token with the _y suffix and kT_My
                // values, so an edit to one block has to be matched in the other to keep the
                // report consistent.
                FindAndReplace(oWord, "#as_y", RBeam1.combinations[0].result.kT_My.aS * 1000);
                FindAndReplace(oWord, "#As_R_y", Math.Round(RBeam1.combinations[0].result.kT_My.Rs,3));
                FindAndReplace(oWord, "#Asc_S_y", RBeam1.combinations[0].result.kT_My.Asc * 10000);
                FindAndReplace(oWord, "#asc_y", RBeam1.combinations[0].result.kT_My.asc * 1000);
                FindAndReplace(oWord, "#Asc_R_y", Math.Round(RBeam1.combinations[0].result.kT_My.Rsc,3));
                FindAndReplace(oWord, "#h0s_y", RBeam1.combinations[0].result.kT_My.h0s * 1000);
                FindAndReplace(oWord, "#h0sc_y", RBeam1.combinations[0].result.kT_My.h0sc * 1000);
                FindAndReplace(oWord, "#ksi_r_y", Math.Round(RBeam1.combinations[0].result.kT_My.ksi_r, 5));
                FindAndReplace(oWord, "#ksi_y", Math.Round(RBeam1.combinations[0].result.kT_My.ksi, 5));
                FindAndReplace(oWord, "#ar_y", Math.Round(RBeam1.combinations[0].result.kT_My.ar, 5));
                FindAndReplace(oWord, "#Asctr_y", Math.Round(RBeam1.combinations[0].result.kT_My.Asc_tr * 10000, 3));
                if (RBeam1.combinations[0].result.kT_My.Asc_tr < 0)
                {
                    FindAndReplace(oWord, "[Asctr_less_0_y]", "");
                    FindAndReplace(oWord, "[Asctr_less_0_y]", "");
                    FindAndReplace(oWord, @"(\[Asctr_normal_y\])(?@)(\[Asctr_normal_y\])", "", true);
                    FindAndReplace(oWord, @"(\[Asctr_more_Asc_y\])(?@)(\[Asctr_more_Asc_y\])", "", true);
                }
                else if (RBeam1.combinations[0].result.kT_My.Asc_tr > RBeam1.combinations[0].result.kT_My.Asc)
                {
                    FindAndReplace(oWord, "[Asctr_more_Asc_y]", "");
                    FindAndReplace(oWord, "[Asctr_more_Asc_y]", "");
                    FindAndReplace(oWord, @"(\[Asctr_less_0_y\])(?@)(\[Asctr_less_0_y\])", "", true);
                    FindAndReplace(oWord, @"(\[Asctr_normal_y\])(?@)(\[Asctr_normal_y\])", "", true);
                }
                else
                {
                    FindAndReplace(oWord, "[Asctr_normal_y]", "");
                    FindAndReplace(oWord, "[Asctr_normal_y]", "");
                    FindAndReplace(oWord, @"(\[Asctr_less_0_y\])(?@)(\[Asctr_less_0_y\])", "", true);
                    FindAndReplace(oWord, @"(\[Asctr_more_Asc_y\])(?@)(\[Asctr_more_Asc_y\])", "", true);
                }
                if (RBeam1.combinations[0].result.kT_My.ksi > RBeam1.combinations[0].result.kT_My.ksi_r)
                {
                    FindAndReplace(oWord, "[ksi_more_ksir_y]", "");
                    FindAndReplace(oWord, "[ksi_more_ksir_y]", "");
                    FindAndReplace(oWord, @"(\[ksi_less_ksir_y\])(?@)(\[ksi_less_ksir_y\])", "", true);
                }
                else
                {
                    FindAndReplace(oWord, "[ksi_less_ksir_y]", "");
                    FindAndReplace(oWord, "[ksi_less_ksir_y]", "");
                    FindAndReplace(oWord, @"(\[ksi_more_ksir_y\])(?@)(\[ksi_more_ksir_y\])", "", true);
                }
                FindAndReplace(oWord, "#x_y", Math.Round(RBeam1.combinations[0].result.kT_My.x * 1000, 3));
                FindAndReplace(oWord, "#Mb_y", Math.Round(RBeam1.combinations[0].result.kT_My.Mb / 0.00980665, 3));
                FindAndReplace(oWord, "#Msc_y", Math.Round(RBeam1.combinations[0].result.kT_My.Msc / 0.00980665, 3));
                FindAndReplace(oWord, "#Ms_y", Math.Round(RBeam1.combinations[0].result.kT_My.Ms / 0.00980665, 3));
                FindAndReplace(oWord, "#kT_My", RBeam1.combinations[0].result.kT_My.value);
                if (RBeam1.combinations[0].result.kT_My.value <= 1.05)
                {
                    FindAndReplace(oWord, "#ОБЕСПЕЧЕНА_y", "ОБЕСПЕЧЕНА");
                }
                else
                {
                    FindAndReplace(oWord, "#ОБЕСПЕЧЕНА_y", "НЕ ОБЕСПЕЧЕНА");
                }

                // проверка на Qz
                FindAndReplace(oWord, "#Qult1_z", Math.Round(RBeam1.combinations[0].result.kT_Q1z.Qult1 / 0.00980665,3));
                // The shear checks print only the capacity term and the ratio, and they use the
                // same 1.05 limit as the bending checks.
                FindAndReplace(oWord, "#kT_Q1z", RBeam1.combinations[0].result.kT_Q1z.value);
                if (RBeam1.combinations[0].result.kT_Q1z.value <= 1.05)
                {
                    FindAndReplace(oWord, "#ОБЕСПЕЧЕНА_Q1_z", "ОБЕСПЕЧЕНА");
                }
                else
                {
                    FindAndReplace(oWord, "#ОБЕСПЕЧЕНА_Q1_z", "НЕ ОБЕСПЕЧЕНА");
                }
                // проверка на Qy
                FindAndReplace(oWord, "#Qult1_y", Math.Round(RBeam1.combinations[0].result.kT_Q1y.Qult1 / 0.00980665, 3));
                FindAndReplace(oWord, "#kT_Q1y", RBeam1.combinations[0].result.kT_Q1y.value);
                if (RBeam1.combinations[0].result.kT_Q1y.value <= 1.05)
                {
                    FindAndReplace(oWord, "#ОБЕСПЕЧЕНА_Q1_y", "ОБЕСПЕЧЕНА");
                }
                else
                {
                    FindAndReplace(oWord, "#ОБЕСПЕЧЕНА_Q1_y", "НЕ ОБЕСПЕЧЕНА");
                }
                // проверка на Qz2
                FindAndReplace(oWord, "#Qb2_z", Math.Round(RBeam1.combinations[0].result.kT_Q2z.Qb2 / 0.00980665,3));
                // The second shear check reports two components, Qb2 and Qsw2, each divided by the
                // same factor and rounded to three decimals like the other forces.
                FindAndReplace(oWord, "#Qsw2_z", Math.Round(RBeam1.combinations[0].result.kT_Q2z.Qsw2 / 0.00980665,3));
                FindAndReplace(oWord, "#kT_Q2z", RBeam1.combinations[0].result.kT_Q2z.value);
                if (RBeam1.combinations[0].result.kT_Q2z.value <= 1.05)
                {
                    FindAndReplace(oWord, "#ОБЕСПЕЧЕНА_Q2_z", "ОБЕСПЕЧЕНА");
                }
                else
                {
                    FindAndReplace(oWord, "#ОБЕСПЕЧЕНА_Q2_z", "НЕ ОБЕСПЕЧЕНА");
                }

                // проверка на Qy2
                FindAndReplace(oWord, "#Qb2_y", Math.Round(RBeam1.combinations[0].result.kT_Q2y.Qb2 / 0.00980665, 3));
                FindAndReplace(oWord, "#Qsw2_y", Math.Round(RBeam1.combinations[0].result.kT_Q2y.Qsw2 / 0.00980665,3));
                FindAndReplace(oWord, "#kT_Q2y", RBeam1.combinations[0].result.kT_Q2y.value);
                if (RBeam1.combinations[0].result.kT_Q2y.value <= 1.05)
                {
                    FindAndReplace(oWord, "#ОБЕСПЕЧЕНА_Q2_y", "ОБЕСПЕЧЕНА");
                }
                else
                {
                    FindAndReplace(oWord, "#ОБЕСПЕЧЕНА_Q2_y", "НЕ ОБЕСПЕЧЕНА");
                }

                // The save dialog appears only after Word has filled the document, so cancelling
                // it discards the finished report.
                Microsoft.Win32.SaveFileDialog sfd = new Microsoft.Win32.SaveFileDialog();
                sfd.Title = "Сохранение отчёта";
                sfd.Filter = "Word документ (*.docx)|*.docx";
                // The suggested name ends with the current date and time to the second, so exports
                // made in different seconds get distinct default names.
                sfd.FileName = "Расчет огнестойкости балки прямоугольного сечения " + DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss");
                if (sfd.ShowDialog() == true)
                {
                    string userPath = sfd.FileName;
                    // The length check stands between a true dialog result and SaveAs, so SaveAs
                    // is never called with an empty name.
                    if (userPath.Length > 0)
                    {
                        object sfdPath = userPath;
                        // Only the file name is supplied; every other SaveAs parameter is left to
                        // Word's defaults.
                        oDOC.SaveAs(ref sfdPath, Type.Missing, Type.Missing, Type.Missing,
                            Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                            Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                            Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                    }
                }

                // Close the document; Word is quit in finally.
                oDOC.Close(ref oFalse, ref oMissing, ref oMissing);
            }
            catch (Exception ex)
            {
                // Any failure, from writing the template through Word automation to saving, is
                // shown as its message, and the method then returns normally after finally runs.
                System.Windows.MessageBox.Show(ex.Message);
            }
            finally
            {
                // Runs on success and on failure, so neither Word nor the temp folder and template
                // outlive one export. Quitting with false suppresses Word's save prompts.
                if (oWord != null) oWord.Quit(ref oFalse, ref oMissing, ref oMissing);
                dirInfo.Delete(true);
            }

        }


        /// <summary>
        /// Replaces every occurrence of findText in the active Word document through the
        /// application's Selection. matchWildCards goes straight to Word: the marker-pattern calls
        /// pass true, and all other calls leave it null.
        /// </summary>
        private void FindAndReplace(_Application application, object findText,
    object replaceWithText, object matchWildCards = null)
        {
            //options
            object matchCase = false;
            // Whole-word, case-insensitive matching applies to every token, plain or wildcard.
            object matchWholeWord = true;
            object matchSoundsLike = false;
            object matchAllWordForms = false;
            object forward = true;
            object format = false;
            object matchKashida = false;
            object matchDiacritics = false;
            object matchAlefHamza = false;
            object matchControl = false;
            // 2 is Word's replace-all mode, so one call rewrites all occurrences rather than only
            // the first.
            object replace = 2;
            // 1 lets the search continue past the end of the document back to its start, so the
            // outcome does not depend on where the selection sits.
            object wrap = 1;

            // The arguments are positional COM parameters passed by reference, so their order must
            // match Find.Execute exactly.
            application.Selection.Find.Execute(ref findText,
                ref matchCase, ref matchWholeWord,
                ref matchWildCards, ref matchSoundsLike, ref matchAllWordForms,
                ref forward, ref wrap, ref format, ref replaceWithText,
                ref replace, ref matchKashida,
                ref matchDiacritics, ref matchAlefHamza,
                ref matchControl);
        }

        private void BackToMenu_Click(object sender, RoutedEventArgs e)
        {
            // Only the window closes; nothing from the model is saved or handed on here.
            this.Close();
        }


        /// <summary>
        /// Проверка на ошибки ввододанных данных
        /// </summary>
        public bool IsValid(DependencyObject parent)
        {
            // Validation.GetHasError works for controls that have
            // Validation.ErrorTemplate property set
            if (Validation.GetHasError(parent))
                return false;

            // Validate recursively
            for (int i = 0; i != VisualTreeHelper.GetChildrenCount(parent); ++i)
            {
                DependencyObject child = VisualTreeHelper.GetChild(parent, i);
                // Depth-first walk: the first child subtree with an error stops the loop, and the
                // false result propagates up through each level.
                if (IsValid(child) == false)
                {
                    return false;
                }
            }

            // Reached only when neither this element nor any visual descendant reports an error; a
            // leaf with no children returns true here directly.
            return true;
        }


        #region Property обновление UI

        //INotifyPropertyChanged 
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Обновление пользовательсткого интерфейса при изменении значений полей
        /// </summary>
        public void OnPropertyChanged([CallerMemberName]string prop = "")
        {
            // With no subscribers nothing is raised; the name sent is prop, which defaults to the
            // calling member's name when the caller omits it.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(prop));
            }
        }

        #endregion

    }
}
