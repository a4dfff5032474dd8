/*
 * Edits one rectangular column model, RColumn1, through WPF data binding, runs its computation and
 * exports a Word report. The model is the window's DataContext, so bound text boxes write input
 * straight into it, and set_reinforcement fills reinforcement fields from a separate dialog.
 * Compute_Click walks the visual tree with IsValid and calls RColumn1.Compute only when no element
 * reports a validation error. Report_Click copies an embedded template into a temp folder and
 * opens it in Word via COM. It then replaces placeholder tokens through FindAndReplace with values
 * of the first combination, lets the user save, quits Word and deletes the temp folder.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using Farro.Model;
using Microsoft.Office.Interop.Word;
using Microsoft.Win32;
using Window = System.Windows.Window;
using TextBox = System.Windows.Controls.TextBox;
using Path = System.IO.Path;
using Application = Microsoft.Office.Interop.Word.Application;

namespace Farro
{
    /// <summary>
    /// Логика взаимодействия для RColumnWindow.xaml
    /// </summary>
    public partial class RColumnWindow : Window, System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// Backing field for currentCombination; only the property setter raises change
        /// notification, so assign through the property.
        /// </summary>
        object _currentCombination;
        /// <summary>
        /// The combination the window treats as selected; the constructor sets it to the first
        /// combination of the model.
        /// </summary>
        public object currentCombination
        {
            get { return _currentCombination; }
            set { _currentCombination = value; OnPropertyChanged("currentCombination"); }
        }

        /// <summary>
        /// The single model instance: it is the DataContext for bindings, the target of Compute and
        /// the source of every report value, so replacing it would detach all three.
        /// </summary>
        Model.RColumn RColumn1 = new Model.RColumn();

        public RColumnWindow()
        {
            InitializeComponent();
            // From here on, bindings in the markup resolve against RColumn1 unless they name
            // another source.
            DataContext = RColumn1;
            // Index 0 requires the model to start with at least one combination; with an empty
            // list this line throws and the window is not created.
            currentCombination = RColumn1.combinations[0];
        }

        /// <summary>
        /// Handler attached to a text box: it asks for a reinforcement value in a SetReinforcement
        /// dialog and writes it into the property that the box's Text binding points to, found
        /// through the binding rather than through the box's name.
        /// </summary>
        private void set_reinforcement(object sender, RoutedEventArgs e)
        {
            // sender is expected to be the TextBox whose binding decides which field is updated.
            var current_textbox = sender as TextBox;
            var dialog = new SetReinforcement();
            // Owning the dialog keeps it over this window; ShowDialog returns true only when the
            // dialog confirms, otherwise nothing changes.
            dialog.Owner = Window.GetWindow(this);
            if (dialog.ShowDialog() == true)
            {
                // The binding expression gives both the source item and the property name; the
                // box's current text is not read.
                var binding_expression = current_textbox.GetBindingExpression(TextBox.TextProperty);
                // Only a source item whose exact type is Combination is handled; a derived type or
                // any other item is ignored.
                if (binding_expression.DataItem.GetType() == typeof(Combination))
                {
                    var combination = binding_expression.DataItem as Combination;
                    // ResolvedSourcePropertyName is the last property in the binding path, so a
                    // path ending in As1S selects As1S on the combination's reinforcement; a name
                    // not listed falls through and nothing is written.
                    switch (binding_expression.ResolvedSourcePropertyName)
                    {
                        case "As1S":
                            // The dialog value is divided by 10000 before storing, e.g. 12.57
                            // becomes 0.001257; Report_Click multiplies by 10000 to print it back.
                            combination.reinforcement.As1S = dialog.result / 10000d;
                            break;
                        case "As2S":
                            combination.reinforcement.As2S = dialog.result / 10000d;
                            break;
                        case "As3S":
                            combination.reinforcement.As3S = dialog.result / 10000d;
                            break;
                        case "As4S":
                            combination.reinforcement.As4S = dialog.result / 10000d;
                            break;
                        case "Au1S":
                            combination.reinforcement.Au1S = dialog.result / 10000d;
                            break;
                        case "Au2S":
                            combination.reinforcement.Au2S = dialog.result / 10000d;
                            break;
                        case "Au3S":
                            combination.reinforcement.Au3S = dialog.result / 10000d;
                            break;
                        case "Au4S":
                            combination.reinforcement.Au4S = dialog.result / 10000d;
                            break;
                        case "Asw1S":
                            combination.reinforcement.Asw1S = dialog.result / 10000d;
                            break;
                        case "Asw2S":
                            combination.reinforcement.Asw2S = dialog.result / 10000d;
                            break;
                    }
                }
            }
        }

        private void Compute_Click(object sender, RoutedEventArgs e)
        {
            // IsValid descends from _RColumnWindow through the visual tree; one element with a
            // validation error is enough to stop the computation.
            if (!IsValid(_RColumnWindow))
            {
                MessageBox.Show("Пожалуйста, проверьте исходные данные. Некоторые из них некорректны.");
                return;
            }
            // Runs only after validation passed; this handler itself displays nothing about the
            // outcome.
            RColumn1.Compute();
        }

        private void Report_Click(object sender, RoutedEventArgs e)
        {
            // GetTempPath ends with a separator, so this yields a Farro subfolder of the user's
            // temp folder.
            string temp_folder = Path.GetTempPath() + "Farro";
            string temp_template_path = temp_folder + "\\rcolumn_report_template.docx";
            DirectoryInfo TempDir = new DirectoryInfo(temp_folder);
            object Empty = Type.Missing;
            object objFalse = false;
            _Application wordApp = null;
            try
            {
                // The template is written only when the folder is newly created; the finally block
                // deletes the folder, so each report normally starts by writing a fresh copy.
                if (!TempDir.Exists)
                {
                    TempDir.Create();
                    File.WriteAllBytes(temp_template_path, Properties.Resources.rcolumn_report_template);
                }

                // Starts a new Word instance through COM; wordApp stays null until this succeeds,
                // which the finally block checks before quitting.
                wordApp = new Application();
                object objTemplatePath = temp_template_path;
                // Documents.Add creates a new untitled document based on the template and makes it
                // active, so FindAndReplace, which searches application.Selection, works on this
                // document and not on the template file.
                _Document wordDoc = wordApp.Documents.Add(ref objTemplatePath, ref Empty, ref Empty, ref Empty);
                FindAndReplace(wordApp, "_Name", RColumn1.Name);
                FindAndReplace(wordApp, "_REI", RColumn1.REI.ToString());
                // Lengths are multiplied by 1000 for the report, e.g. h = 0.4 prints as 400.
                FindAndReplace(wordApp, "_h", (RColumn1.h * 1000).ToString());
                FindAndReplace(wordApp, "_b", (RColumn1.b * 1000).ToString());
                // The printed length is L times kL times 1000, e.g. L = 3 and kL = 0.7 give 2100.
                FindAndReplace(wordApp, "_LkL", (RColumn1.L * RColumn1.kL * 1000).ToString());
                FindAndReplace(wordApp, "_concrete_type", RColumn1.concrete.Type);
                FindAndReplace(wordApp, "_concrete_class", RColumn1.concrete.Class);
                FindAndReplace(wordApp, "_rebarlong_class", RColumn1.rebar_long_class);
                FindAndReplace(wordApp, "_rebarcross_class", RColumn1.rebar_cross_class);
                FindAndReplace(wordApp, "_a1", RColumn1.a1 * 1000);
                FindAndReplace(wordApp, "_a2", RColumn1.a2 * 1000);
                FindAndReplace(wordApp, "_a3", RColumn1.a3 * 1000);
                FindAndReplace(wordApp, "_a4", RColumn1.a4 * 1000);
                // Reinforcement and result values come from combinations[0] only; other
                // combinations do not appear in the report. Areas are multiplied by 10000,
                // reversing the division in set_reinforcement.
                FindAndReplace(wordApp, "_Au1_S", RColumn1.combinations[0].reinforcement.Au1S * 10000);
                FindAndReplace(wordApp, "_Au2_S", RColumn1.combinations[0].reinforcement.Au2S * 10000);
                FindAndReplace(wordApp, "_Au3_S", RColumn1.combinations[0].reinforcement.Au3S * 10000);
                FindAndReplace(wordApp, "_Au4_S", RColumn1.combinations[0].reinforcement.Au4S * 10000);
                FindAndReplace(wordApp, "_As1_S", RColumn1.combinations[0].reinforcement.As1S * 10000);
                FindAndReplace(wordApp, "_As2_S", RColumn1.combinations[0].reinforcement.As2S * 10000);
                FindAndReplace(wordApp, "_As3_S", RColumn1.combinations[0].reinforcement.As3S * 10000);
                FindAndReplace(wordApp, "_As4_S", RColumn1.combinations[0].reinforcement.As4S * 10000);
                FindAndReplace(wordApp, "_Asw1_S", RColumn1.combinations[0].reinforcement.Asw1S * 10000);
                FindAndReplace(wordApp, "_Asw2_S", RColumn1.combinations[0].reinforcement.Asw2S * 10000);
                // The _T and _R tokens come from the model's bar objects, not from a combination;
                // the two Asw entries use RswT where the others use RsT.
                FindAndReplace(wordApp, "_Au1_T", RColumn1.Au1.T);
                FindAndReplace(wordApp, "_Au2_T", RColumn1.Au2.T);
                FindAndReplace(wordApp, "_Au3_T", RColumn1.Au3.T);
                FindAndReplace(wordApp, "_Au4_T", RColumn1.Au4.T);
                FindAndReplace(wordApp, "_As1_T", RColumn1.As1.T);
                FindAndReplace(wordApp, "_As2_T", RColumn1.As2.T);
                FindAndReplace(wordApp, "_As3_T", RColumn1.As3.T);
                FindAndReplace(wordApp, "_As4_T", RColumn1.As4.T);
                FindAndReplace(wordApp, "_Asw1_T", RColumn1.Asw1.T);
                FindAndReplace(wordApp, "_Asw2_T", RColumn1.Asw2.T);
                FindAndReplace(wordApp, "_Au1_R", RColumn1.Au1.RsT);
                FindAndReplace(wordApp, "_Au2_R", RColumn1.Au2.RsT);
                FindAndReplace(wordApp, "_Au3_R", RColumn1.Au3.RsT);
                FindAndReplace(wordApp, "_Au4_R", RColumn1.Au4.RsT);
                FindAndReplace(wordApp, "_As1_R", RColumn1.As1.RsT);
                FindAndReplace(wordApp, "_As2_R", RColumn1.As2.RsT);
                FindAndReplace(wordApp, "_As3_R", RColumn1.As3.RsT);
                FindAndReplace(wordApp, "_As4_R", RColumn1.As4.RsT);
                FindAndReplace(wordApp, "_Asw1_R", RColumn1.Asw1.RswT);
                FindAndReplace(wordApp, "_Asw2_R", RColumn1.Asw2.RswT);
                FindAndReplace(wordApp, "_at1", RColumn1.at1 * 1000);
                FindAndReplace(wordApp, "_at2", RColumn1.at2 * 1000);
                // Forces and moments are divided by 0.00980665 for printing, e.g. a stored
                // 0.0980665 prints as 10.
                FindAndReplace(wordApp, "_force_Nx", RColumn1.combinations[0].force_norm_full.Nx / 0.00980665);
                FindAndReplace(wordApp, "_force_My", RColumn1.combinations[0].force_norm_full.My / 0.00980665);
                FindAndReplace(wordApp, "_force_Mz", RColumn1.combinations[0].force_norm_full.Mz / 0.00980665);
                FindAndReplace(wordApp, "_force_Qy", RColumn1.combinations[0].force_norm_full.Qy / 0.00980665);
                FindAndReplace(wordApp, "_force_Qz", RColumn1.combinations[0].force_norm_full.Qz / 0.00980665);
                //kT Nz=1
                FindAndReplace(wordApp, "#As_S_z", RColumn1.combinations[0].result.kT_Nz.As * 10000);
                // Tokens starting with # carry results, with _z here and _y in the next section;
                // they are read as they stand, with no check that Compute_Click has run first.
                FindAndReplace(wordApp, "#as_z", RColumn1.combinations[0].result.kT_Nz.aS * 1000);
                // Rounding is chosen per token: 3 places for strengths, lengths and forces, 5 for
                // ratios such as ksi, ar and e; tokens passed without Math.Round get no rounding.
                FindAndReplace(wordApp, "#As_R_z", Math.Round(RColumn1.combinations[0].result.kT_Nz.Rs, 3));
                FindAndReplace(wordApp, "#Asc_S_z", RColumn1.combinations[0].result.kT_Nz.Asc * 10000);
                FindAndReplace(wordApp, "#asc_z", RColumn1.combinations[0].result.kT_Nz.asc * 1000);
                FindAndReplace(wordApp, "#Asc_R_z", Math.Round(RColumn1.combinations[0].result.kT_Nz.Rsc, 3));
                FindAndReplace(wordApp, "#h0s_z", RColumn1.combinations[0].result.kT_Nz.h0s * 1000);
                FindAndReplace(wordApp, "#h0sc_z", RColumn1.combinations[0].result.kT_Nz.h0sc * 1000);
                FindAndReplace(wordApp, "#ksi_r_z", Math.Round(RColumn1.combinations[0].result.kT_Nz.ksi_r, 5));
                FindAndReplace(wordApp, "#ksi_z", Math.Round(RColumn1.combinations[0].result.kT_Nz.ksi, 5));
                FindAndReplace(wordApp, "#ar_z", Math.Round(RColumn1.combinations[0].result.kT_Nz.ar, 5));
                FindAndReplace(wordApp, "#Asctr_z", Math.Round(RColumn1.combinations[0].result.kT_Nz.Asc_tr * 10000, 3));
                // The template holds three alternative blocks, each enclosed between two identical
                // bracket markers, and exactly one is kept: Asc_tr below 0 keeps less_0, above Asc
                // keeps more_Asc, otherwise normal. E.g. Asc_tr = 0.0002 with Asc = 0.0001 keeps
                // more_Asc.
                if (RColumn1.combinations[0].result.kT_Nz.Asc_tr < 0)
                {
                    // For the kept block only the markers are replaced with empty text, so the
                    // block's content stays in the report.
                    FindAndReplace(wordApp, "[Asctr_less_0_z]", "");
                    FindAndReplace(wordApp, "[Asctr_less_0_z]", "");
                    // With wildcards on, the brackets are escaped because they are wildcard
                    // syntax, and ?@ matches one or more characters, so a discarded block is
                    // removed together with both of its markers.
                    FindAndReplace(wordApp, @"(\[Asctr_normal_z\])(?@)(\[Asctr_normal_z\])", "", true);
                    FindAndReplace(wordApp, @"(\[Asctr_more_Asc_z\])(?@)(\[Asctr_more_Asc_z\])", "", true);
                }
                else if (RColumn1.combinations[0].result.kT_Nz.Asc_tr > RColumn1.combinations[0].result.kT_Nz.Asc)
                {
                    FindAndReplace(wordApp, "[Asctr_more_Asc_z]", "");
                    FindAndReplace(wordApp, "[Asctr_more_Asc_z]", "");
                    FindAndReplace(wordApp, @"(\[Asctr_less_0_z\])(?@)(\[Asctr_less_0_z\])", "", true);
                    FindAndReplace(wordApp, @"(\[Asctr_normal_z\])(?@)(\[Asctr_normal_z\])", "", true);
                }
                else
                {
                    FindAndReplace(wordApp, "[Asctr_normal_z]", "");
                    FindAndReplace(wordApp, "[Asctr_normal_z]", "");
                    FindAndReplace(wordApp, @"(\[Asctr_less_0_z\])(?@)(\[Asctr_less_0_z\])", "", true);
                    FindAndReplace(wordApp, @"(\[Asctr_more_Asc_z\])(?@)(\[Asctr_more_Asc_z\])", "", true);
                }
                // ksi strictly above ksi_r keeps the more block; ksi equal to ksi_r keeps the less
                // block.
                if (RColumn1.combinations[0].result.kT_Nz.ksi > RColumn1.combinations[0].result.kT_Nz.ksi_r)
                {
                    FindAndReplace(wordApp, "[ksi_more_ksir_z]", "");
                    FindAndReplace(wordApp, "[ksi_more_ksir_z]", "");
                    FindAndReplace(wordApp, @"(\[ksi_less_ksir_z\])(?@)(\[ksi_less_ksir_z\])", "", true);
                }
                else
                {
                    FindAndReplace(wordApp, "[ksi_less_ksir_z]", "");
                    FindAndReplace(wordApp, "[ksi_less_ksir_z]", "");
                    FindAndReplace(wordApp, @"(\[ksi_more_ksir_z\])(?@)(\[ksi_more_ksir_z\])", "", true);
                }
                FindAndReplace(wordApp, "#x_z", Math.Round(RColumn1.combinations[0].result.kT_Nz.x * 1000, 3));
                FindAndReplace(wordApp, "#Mb_z", Math.Round(RColumn1.combinations[0].result.kT_Nz.Mb / 0.00980665, 3));
                FindAndReplace(wordApp, "#Msc_z", Math.Round(RColumn1.combinations[0].result.kT_Nz.Msc / 0.00980665, 3));
                FindAndReplace(wordApp, "#Ms_z", Math.Round(RColumn1.combinations[0].result.kT_Nz.Ms / 0.00980665, 3));
                FindAndReplace(wordApp, "#e_z", Math.Round(RColumn1.combinations[0].result.kT_Nz.e, 5));
                // The coefficient itself is inserted without rounding.
                FindAndReplace(wordApp, "#kT_Nz", RColumn1.combinations[0].result.kT_Nz.value);
                // The check counts as satisfied up to 1.05 inclusive, e.g. 1.05 prints ОБЕСПЕЧЕНА
                // and 1.06 prints НЕ ОБЕСПЕЧЕНА.
                if (RColumn1.combinations[0].result.kT_Nz.value <= 1.05)
                    FindAndReplace(wordApp, "#ОБЕСПЕЧЕНА_z", "ОБЕСПЕЧЕНА");
                else
                    FindAndReplace(wordApp, "#ОБЕСПЕЧЕНА_z", "НЕ ОБЕСПЕЧЕНА");
                //kT Ny=1
                FindAndReplace(wordApp, "#As_S_y", RColumn1.combinations[0].result.kT_Ny.As * 10000);
                // The y section repeats the z section's tokens, branches and thresholds with kT_Ny
                // and the _y suffix; a change to one section usually needs the same change in the
                // other.
                FindAndReplace(wordApp, "#as_y", RColumn1.combinations[0].result.kT_Ny.aS * 1000);
                FindAndReplace(wordApp, "#As_R_y", Math.Round(RColumn1.combinations[0].result.kT_Ny.Rs, 3));
                FindAndReplace(wordApp, "#Asc_S_y", RColumn1.combinations[0].result.kT_Ny.Asc * 10000);
                FindAndReplace(wordApp, "#asc_y", RColumn1.combinations[0].result.kT_Ny.asc * 1000);
                FindAndReplace(wordApp, "#Asc_R_y", Math.Round(RColumn1.combinations[0].result.kT_Ny.Rsc, 3));
                FindAndReplace(wordApp, "#h0s_y", RColumn1.combinations[0].result.kT_Ny.h0s * 1000);
                FindAndReplace(wordApp, "#h0sc_y", RColumn1.combinations[0].result.kT_Ny.h0sc * 1000);
                FindAndReplace(wordApp, "#ksi_r_y", Math.Round(RColumn1.combinations[0].result.kT_Ny.ksi_r, 5));
                FindAndReplace(wordApp, "#ksi_y", Math.Round(RColumn1.combinations[0].result.kT_Ny.ksi, 5));
                FindAndReplace(wordApp, "#ar_y", Math.Round(RColumn1.combinations[0].result.kT_Ny.ar, 5));
                FindAndReplace(wordApp, "#Asctr_y", Math.Round(RColumn1.combinations[0].result.kT_Ny.Asc_tr * 10000, 3));
                if (RColumn1.combinations[0].result.kT_Ny.Asc_tr < 0)
                {
                    FindAndReplace(wordApp, "[Asctr_less_0_y]", "");
                    FindAndReplace(wordApp, "[Asctr_less_0_y]", "");
                    FindAndReplace(wordApp, @"(\[Asctr_normal_y\])(?@)(\[Asctr_normal_y\])", "", true);
                    FindAndReplace(wordApp, @"(\[Asctr_more_Asc_y\])(?@)(\[Asctr_more_Asc_y\])", "", true);
                }
                else if (RColumn1.combinations[0].result.kT_Ny.Asc_tr > RColumn1.combinations[0].result.kT_Ny.Asc)
                {
                    FindAndReplace(wordApp, "[Asctr_more_Asc_y]", "");
                    FindAndReplace(wordApp, "[Asctr_more_Asc_y]", "");
                    FindAndReplace(wordApp, @"(\[Asctr_less_0_y\])(?@)(\[Asctr_less_0_y\])", "", true);
                    FindAndReplace(wordApp, @"(\[Asctr_normal_y\])(?@)(\[Asctr_normal_y\])", "", true);
                }
                else
                {
                    FindAndReplace(wordApp, "[Asctr_normal_y]", "");
                    FindAndReplace(wordApp, "[Asctr_normal_y]", "");
                    FindAndReplace(wordApp, @"(\[Asctr_less_0_y\])(?@)(\[Asctr_less_0_y\])", "", true);
                    FindAndReplace(wordApp, @"(\[Asctr_more_Asc_y\])(?@)(\[Asctr_more_Asc_y\])", "", true);
                }
                if (RColumn1.combinations[0].result.kT_Ny.ksi > RColumn1.combinations[0].result.kT_Ny.ksi_r)
                {
                    FindAndReplace(wordApp, "[ksi_more_ksir_y]", "");
                    FindAndReplace(wordApp, "[ksi_more_ksir_y]", "");
                    FindAndReplace(wordApp, @"(\[ksi_less_ksir_y\])(?@)(\[ksi_less_ksir_y\])", "", true);
                }
                else
                {
                    FindAndReplace(wordApp, "[ksi_less_ksir_y]", "");
                    FindAndReplace(wordApp, "[ksi_less_ksir_y]", "");
                    FindAndReplace(wordApp, @"(\[ksi_more_ksir_y\])(?@)(\[ksi_more_ksir_y\])", "", true);
                }
                FindAndReplace(wordApp, "#x_y", Math.Round(RColumn1.combinations[0].result.kT_Ny.x * 1000, 3));
                FindAndReplace(wordApp, "#Mb_y", Math.Round(RColumn1.combinations[0].result.kT_Ny.Mb / 0.00980665, 3));
                FindAndReplace(wordApp, "#Msc_y", Math.Round(RColumn1.combinations[0].result.kT_Ny.Msc / 0.00980665, 3));
                FindAndReplace(wordApp, "#Ms_y", Math.Round(RColumn1.combinations[0].result.kT_Ny.Ms / 0.00980665, 3));
                FindAndReplace(wordApp, "#e_y", Math.Round(RColumn1.combinations[0].result.kT_Ny.e, 5));
                FindAndReplace(wordApp, "#kT_Ny", RColumn1.combinations[0].result.kT_Ny.value);
                if (RColumn1.combinations[0].result.kT_Ny.value <= 1.05)
                    FindAndReplace(wordApp, "#ОБЕСПЕЧЕНА_y", "ОБЕСПЕЧЕНА");
                else
                    FindAndReplace(wordApp, "#ОБЕСПЕЧЕНА_y", "НЕ ОБЕСПЕЧЕНА");
                //kT Q1z=1
                FindAndReplace(wordApp, "#Qult1_z", Math.Round(RColumn1.combinations[0].result.kT_Q1z.Qult1 / 0.00980665, 3));
                // The shear checks Q1 and Q2 use the same 1.05 limit; their forces are divided by
                // 0.00980665 and rounded to 3 places like the moments above.
                FindAndReplace(wordApp, "#kT_Q1z", RColumn1.combinations[0].result.kT_Q1z.value);
                if (RColumn1.combinations[0].result.kT_Q1z.value <= 1.05)
                    FindAndReplace(wordApp, "#ОБЕСПЕЧЕНА_Q1_z", "ОБЕСПЕЧЕНА");
                else
                    FindAndReplace(wordApp, "#ОБЕСПЕЧЕНА_Q1_z", "НЕ ОБЕСПЕЧЕНА");
                //kT Q1y=1
                FindAndReplace(wordApp, "#Qult1_y", Math.Round(RColumn1.combinations[0].result.kT_Q1y.Qult1 / 0.00980665, 3));
                FindAndReplace(wordApp, "#kT_Q1y", RColumn1.combinations[0].result.kT_Q1y.value);
                if (RColumn1.combinations[0].result.kT_Q1y.value <= 1.05)
                    FindAndReplace(wordApp, "#ОБЕСПЕЧЕНА_Q1_y", "ОБЕСПЕЧЕНА");
                else
                    FindAndReplace(wordApp, "#ОБЕСПЕЧЕНА_Q1_y", "НЕ ОБЕСПЕЧЕНА");
                //kT Q2z=1
                FindAndReplace(wordApp, "#Qb2_z", Math.Round(RColumn1.combinations[0].result.kT_Q2z.Qb2 / 0.00980665, 3));
                FindAndReplace(wordApp, "#Qsw2_z", Math.Round(RColumn1.combinations[0].result.kT_Q2z.Qsw2 / 0.00980665, 3));
                FindAndReplace(wordApp, "#kT_Q2z", RColumn1.combinations[0].result.kT_Q2z.value);
                if (RColumn1.combinations[0].result.kT_Q2z.value <= 1.05)
                    FindAndReplace(wordApp, "#ОБЕСПЕЧЕНА_Q2_z", "ОБЕСПЕЧЕНА");
                else
                    FindAndReplace(wordApp, "#ОБЕСПЕЧЕНА_Q2_z", "НЕ ОБЕСПЕЧЕНА");
                //kT Q2y=1
                FindAndReplace(wordApp, "#Qb2_y", Math.Round(RColumn1.combinations[0].result.kT_Q2y.Qb2 / 0.00980665, 3));
                FindAndReplace(wordApp, "#Qsw2_y", Math.Round(RColumn1.combinations[0].result.kT_Q2y.Qsw2 / 0.00980665, 3));
                FindAndReplace(wordApp, "#kT_Q2y", RColumn1.combinations[0].result.kT_Q2y.value);
                if (RColumn1.combinations[0].result.kT_Q2y.value <= 1.05)
                    FindAndReplace(wordApp, "#ОБЕСПЕЧЕНА_Q2_y", "ОБЕСПЕЧЕНА");
                else
                    FindAndReplace(wordApp, "#ОБЕСПЕЧЕНА_Q2_y", "НЕ ОБЕСПЕЧЕНА");
                // The save dialog comes after all replacements, so cancelling it discards the
                // finished document.
                SaveFileDialog dlg = new SaveFileDialog();
                dlg.Title = "Сохранение отчёта";
                dlg.Filter = "Word документ (*.docx)|*.docx";
                // The timestamp format yyyy-MM-dd_HH-mm-ss gives default names that sort by time
                // and differ between runs at least one second apart.
                dlg.FileName = "Расчет огнестойкости колонны прямоугольного сечения " +
                    DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss");
                if (dlg.ShowDialog() == true)
                {
                    object objValue = dlg.FileName;
                    // SaveAs runs only when the dialog was confirmed with a non-empty name.
                    if (dlg.FileName.Length > 0)
                    {
                        wordDoc.SaveAs(ref objValue, ref Empty, ref Empty, ref Empty, ref Empty, ref Empty, ref Empty,
                                       ref Empty, ref Empty, ref Empty, ref Empty, ref Empty, ref Empty, ref Empty,
                                       ref Empty, ref Empty);
                    }
                }
                // SaveChanges is false, so only the SaveAs above writes anything; the document is
                // closed whether it was saved or not.
                wordDoc.Close(ref objFalse, ref Empty, ref Empty);
            }
            catch (Exception Exc) { MessageBox.Show(Exc.Message); }
            // Word is quit after an error too, so no hidden instance keeps the template open.
            finally { if (wordApp != null) wordApp.Quit(ref objFalse, ref Empty, ref Empty); TempDir.Delete(true); }
        }

        /// <summary>
        /// Runs one Word Find.Execute with replace-all on the active document's selection. findText
        /// and replaceWithText are typed object because Execute takes its arguments by ref, which
        /// lets callers pass strings and numbers alike. matchWildCards stays null for plain
        /// searches and is set to true only for the patterns that remove whole blocks.
        /// </summary>
        private void FindAndReplace(_Application application, object findText, object replaceWithText, object matchWildCards = null)
        {
            object objFalse = false;
            object objTrue = true;

            object format = false;
            object forward = true;
            object replace = 2;
            object matchKashida = false;
            // Because the search wraps and continues, one call covers the whole document wherever
            // the selection starts.
            object wrap = 1;

            // By position these fill Find.Execute as: MatchCase false, MatchWholeWord true,
            // MatchWildcards from the caller, Forward true, Wrap 1 (continue), Format false,
            // Replace 2 (all).
            application.Selection.Find.Execute(ref findText,
                                          ref objFalse,
                                          ref objTrue,
                                          ref matchWildCards,
                                          ref objFalse,
                                          ref objFalse,
                                          ref forward,
                                          ref wrap,
                                          ref format,
                                          ref replaceWithText,
                                          ref replace,
                                          ref matchKashida,
                                          ref objFalse,
                                          ref objFalse,
                                          ref objFalse);
        }

        private void BackToMenu_Click(object sender, RoutedEventArgs e)
        {
            // Only closes this window; no save or confirmation step runs first.
            this.Close();
        }

        /// <summary>
        /// Depth-first check that returns false at the first element, the parent itself or any
        /// visual descendant, whose Validation.HasError is set; children are visited only after
        /// their parent passed. Elements outside the visual tree, such as content that is not
        /// loaded, are not visited.
        /// </summary>
        public bool IsValid(DependencyObject parent)
        {

            if (Validation.GetHasError(parent))
            {
                return false;
            }


            // GetChildrenCount is read again on each pass; a leaf has 0 children, so the loop is
            // skipped and the leaf returns true.
            for (int i = 0; (i != VisualTreeHelper.GetChildrenCount(parent)); ++i)
            {
                DependencyObject child = VisualTreeHelper.GetChild(parent, i);

                if (!IsValid(child))
                {
                    return false;
                }
            }

            return true;

        }

        /// <summary>
        /// Starts as null; the null check in OnPropertyChanged covers the case with no subscribers.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged = null;

        /// <summary>
        /// CallerMemberName fills prop with the calling member's name when the argument is omitted;
        /// currentCombination passes its name explicitly, which gives the same text.
        /// </summary>
        public void OnPropertyChanged([CallerMemberName] string prop = "")
        {
            if (PropertyChanged != null) PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(prop));
        }
    }
}
