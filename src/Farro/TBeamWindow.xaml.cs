/*
 * Window for a T-section beam whose bindings use a TBeam instance as data context. Its buttons
 * validate and compute, fill in reinforcement areas through the SetReinforcement dialog, or build
 * a Word report. The reinforcement handler writes the dialog's result, divided by 10000, into the
 * combination bound to the clicked text box. The report path extracts an embedded template into a
 * temp folder and opens a new document from it in Word through COM interop. It replaces text
 * placeholders with scaled model values and drops one of each pair of conditional sections. It
 * then saves on request, quits Word and deletes the folder.
 */
using Farro.Model;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media;
using System.IO;
using Farro.Properties;


namespace Farro
{
    /// <summary>
    /// Interaction logic for TBeamWindow.xaml
    /// </summary>
    public partial class TBeamWindow : Window, INotifyPropertyChanged
    {
        public TBeamWindow()
        {
            InitializeComponent();
            // Bindings resolve against the TBeam model; the field initializer has already created
            // TBeam1 when this runs.
            this.DataContext = this.TBeam1;
            // Assumes combinations holds at least one entry; an empty list throws here.
            this.currentCombination = this.TBeam1.combinations[0];
        }


        object _currentCombination;

        /// <summary>
        /// Selected combination typed as object; the setter raises PropertyChanged on the window,
        /// while the data context is the model.
        /// </summary>
        public object currentCombination
        {
            get { return _currentCombination; }
            set
            {

                _currentCombination = value;
                OnPropertyChanged("currentCombination");
            }
        }

        TBeam TBeam1 = new TBeam();

        /// <summary>
        /// Handler for reinforcement text boxes: sender must be a TextBox with a Text binding, or
        /// the code throws. Cancelling the dialog changes nothing. On OK, the model is updated only
        /// when the binding's source is exactly a Combination and its final path property is one of
        /// the ten listed names; other sources or names are ignored.
        /// </summary>
        private void set_reinforcement(object sender, RoutedEventArgs e)
        {
            TextBox textBox = sender as TextBox;

            var SetReinforcement = new SetReinforcement();
            SetReinforcement.Owner = Window.GetWindow(this);


            if (SetReinforcement.ShowDialog() == true)
            {
                var bindingExpression = textBox.GetBindingExpression(TextBox.TextProperty);

                // Compares exact types, so a subclass of Combination is not matched; a binding
                // with no data item throws here.
                if (bindingExpression.DataItem.GetType() == typeof(Combination))
                {
                    var combination = bindingExpression.DataItem as Combination;

                    // The dialog's result is divided by 10000 before storing, and the report
                    // multiplies these fields by 10000 again, so an entry of 1.571 is stored as
                    // 0.0001571 and printed as 1.571.
                    switch (bindingExpression.ResolvedSourcePropertyName)
                    {
                        case "As1S":
                            combination.reinforcement.As1S = SetReinforcement.result / 10000.0;
                            break;

                        case "As2S":
                            combination.reinforcement.As2S = SetReinforcement.result / 10000.0;
                            break;

                        case "As3S":
                            combination.reinforcement.As3S = SetReinforcement.result / 10000.0;
                            break;

                        case "As4S":
                            combination.reinforcement.As4S = SetReinforcement.result / 10000.0;
                            break;

                        case "Au1S":
                            combination.reinforcement.Au1S = SetReinforcement.result / 10000.0;
                            break;

                        case "Au2S":
                            combination.reinforcement.Au2S = SetReinforcement.result / 10000.0;
                            break;

                        case "Au3S":
                            combination.reinforcement.Au3S = SetReinforcement.result / 10000.0;
                            break;

                        case "Au4S":
                            combination.reinforcement.Au4S = SetReinforcement.result / 10000.0;
                            break;

                        case "Asw1S":
                            combination.reinforcement.Asw1S = SetReinforcement.result / 10000.0;
                            break;

                        case "Asw2S":
                            combination.reinforcement.Asw2S = SetReinforcement.result / 10000.0;
                            break;
                    }

                }
            }

        }

        /// <summary>
        /// Runs the model's computation only when no element in the visual tree under _TBeamWindow
        /// has a validation error; otherwise shows a message asking the user to check the input
        /// data.
        /// </summary>
        private void Compute_Click(object sender, RoutedEventArgs e)
        {
            if (!IsValid(_TBeamWindow))
            {
                MessageBox.Show("Пожалуйста, проверьте исходные данные. Некоторые из них некорректны.");
                return;
            }
            TBeam1.Compute();
        }

        /// <summary>
        /// Runs one replace-all over the Word selection: case-insensitive, whole words only,
        /// searching forward. Wildcard matching is off unless the caller passes true. Replacement
        /// values reach Word as boxed objects, doubles included.
        /// </summary>
        private void FindAndReplace(Microsoft.Office.Interop.Word._Application application, object findText, object replaceWithText, object matchWildCards = null)
        {
            object matchCase = false;
            object matchWholeWord = true;
            object matchSoundsLike = false;
            object matchAllWordForms = false;
            object forward = true;
            object matchAlefHamza = false;
            object format = false;
            object matchKashida = false;
            object matchDiacritics = false;
            object matchControl = false;
            // Replace-all mode; Find.Execute takes every option by reference, which is why each
            // one is held in an object variable.
            object wdReplaceAll = 2;
            object wrap = 1;

            application.Selection.Find.Execute(ref findText, ref matchCase, ref matchWholeWord, ref matchWildCards,
                           ref matchSoundsLike, ref matchAllWordForms, ref forward,
                           ref wrap, ref format, ref replaceWithText,
                           ref wdReplaceAll, ref matchKashida, ref matchDiacritics,
                           ref matchAlefHamza, ref matchControl);
        }

        /// <summary>
        /// Starts Word before any placeholder is touched; the finally block quits it and deletes
        /// the temp folder whether saving succeeded, was cancelled or failed. All reinforcement
        /// areas, forces and results in the report come from the first combination only.
        /// </summary>
        private void Report_Click(object sender, RoutedEventArgs e)
        {
            // GetTempPath ends with a separator, so this names a Farro folder inside the user's
            // temp directory.
            string temporaryPath = Path.GetTempPath() + "Farro";
            string temporaryFilePath = temporaryPath + "\\tbeam_report_template.docx";


            DirectoryInfo temporary = new DirectoryInfo(temporaryPath);
            // Missing.Value fills optional COM parameters; FALSE is boxed once so it can be passed
            // by reference.
            object missing = System.Reflection.Missing.Value;
            object FALSE = false;
            Microsoft.Office.Interop.Word._Application application = null;

            try
            {
                // Если директория не существует, создать.
                if (!temporary.Exists)
                {
                    // The template is written only when the folder is newly created; because
                    // finally deletes the folder, each normal run starts without it and extracts a
                    // fresh copy.
                    temporary.Create();
                    File.WriteAllBytes(temporaryFilePath, Properties.Resources.tbeam_report_template);

                    
                }

                application = new Microsoft.Office.Interop.Word.Application();
                object temporaryFile = temporaryFilePath;

                // Adding a document based on the template file leaves the template unchanged; all
                // later edits go to the new document.
                Microsoft.Office.Interop.Word._Document document = application.Documents.Add(ref temporaryFile, ref missing, ref missing, ref missing);

                // Lengths are multiplied by 1000 and areas by 10000 before printing, so 0.5
                // becomes 500 and 0.0001571 becomes 1.571.
                FindAndReplace(application, "_Name", TBeam1.Name);
                FindAndReplace(application, "_REI", TBeam1.REI.ToString());

                FindAndReplace(application, "_h", (TBeam1.h * 1000).ToString());
                FindAndReplace(application, "_b", (TBeam1.b * 1000).ToString());
                FindAndReplace(application, "#ht", (TBeam1.ht * 1000).ToString());
                FindAndReplace(application, "#bt", (TBeam1.bt * 1000).ToString());

                FindAndReplace(application, "_concrete_type", TBeam1.concrete.Type);
                FindAndReplace(application, "_concrete_class", TBeam1.concrete.Class);
                FindAndReplace(application, "_rebarlong_class", TBeam1.rebar_long_class);
                FindAndReplace(application, "_rebarcross_class", TBeam1.rebar_cross_class);

                FindAndReplace(application, "_a1", TBeam1.a1 * 1000.0);
                FindAndReplace(application, "_a2", TBeam1.a2 * 1000.0);
                FindAndReplace(application, "_a3", TBeam1.a3 * 1000.0);
                FindAndReplace(application, "_a4", TBeam1.a4 * 1000.0);

                FindAndReplace(application, "_Au1_S", TBeam1.combinations[0].reinforcement.Au1S * 10000.0);
                FindAndReplace(application, "_Au2_S", TBeam1.combinations[0].reinforcement.Au2S * 10000.0);
                FindAndReplace(application, "_Au3_S", TBeam1.combinations[0].reinforcement.Au3S * 10000.0);
                FindAndReplace(application, "_Au4_S", TBeam1.combinations[0].reinforcement.Au4S * 10000.0);

                FindAndReplace(application, "_As1_S", TBeam1.combinations[0].reinforcement.As1S * 10000.0);
                FindAndReplace(application, "_As2_S", TBeam1.combinations[0].reinforcement.As2S * 10000.0);
                FindAndReplace(application, "_As3_S", TBeam1.combinations[0].reinforcement.As3S * 10000.0);
                FindAndReplace(application, "_As4_S", TBeam1.combinations[0].reinforcement.As4S * 10000.0);

                FindAndReplace(application, "_Asw1_S", TBeam1.combinations[0].reinforcement.Asw1S * 10000.0);
                FindAndReplace(application, "_Asw2_S", TBeam1.combinations[0].reinforcement.Asw2S * 10000.0);

                // T, RsT and RswT of each bar group are printed unscaled.
                FindAndReplace(application, "_Au1_T", TBeam1.Au1.T);
                FindAndReplace(application, "_Au2_T", TBeam1.Au2.T);
                FindAndReplace(application, "_Au3_T", TBeam1.Au3.T);
                FindAndReplace(application, "_Au4_T", TBeam1.Au4.T);

                FindAndReplace(application, "_As1_T", TBeam1.As1.T);
                FindAndReplace(application, "_As2_T", TBeam1.As2.T);
                FindAndReplace(application, "_As3_T", TBeam1.As3.T);
                FindAndReplace(application, "_As4_T", TBeam1.As4.T);

                FindAndReplace(application, "_Asw1_T", TBeam1.Asw1.T);
                FindAndReplace(application, "_Asw2_T", TBeam1.Asw2.T);

                FindAndReplace(application, "_Au1_R", TBeam1.Au1.RsT);
                FindAndReplace(application, "_Au2_R", TBeam1.Au2.RsT);
                FindAndReplace(application, "_Au3_R", TBeam1.Au3.RsT);
                FindAndReplace(application, "_Au4_R", TBeam1.Au4.RsT);

                FindAndReplace(application, "_As1_R", TBeam1.As1.RsT);
                FindAndReplace(application, "_As2_R", TBeam1.As2.RsT);
                FindAndReplace(application, "_As3_R", TBeam1.As3.RsT);
                FindAndReplace(application, "_As4_R", TBeam1.As4.RsT);

                FindAndReplace(application, "_Asw1_R", TBeam1.Asw1.RswT);
                FindAndReplace(application, "_Asw2_R", TBeam1.Asw2.RswT);

                FindAndReplace(application, "_at1", TBeam1.at1 * 1000.0);
                FindAndReplace(application, "_at2", TBeam1.at2 * 1000.0);
                FindAndReplace(application, "_at3", TBeam1.at3 * 1000.0);



                // Forces and moments are divided by 0.00980665, the same factor
                // ts_to_MNm_Converter applies for display.
                FindAndReplace(application, "_force_My", TBeam1.combinations[0].force_norm_full.My / 0.00980665 );
                FindAndReplace(application, "_force_Qz", TBeam1.combinations[0].force_norm_full.Qz / 0.00980665);


                // Values under # placeholders come from the kT_Mz result of the first combination;
                // ratios are rounded to 5 decimals and resistances to 3.
                FindAndReplace(application, "#As_S_z", TBeam1.combinations[0].result.kT_Mz.As * 10000.0);
                FindAndReplace(application, "#as_z", TBeam1.combinations[0].result.kT_Mz.aS * 1000.0);
                FindAndReplace(application, "#As_R_z", Math.Round( TBeam1.combinations[0].result.kT_Mz.Rs , 3));

                FindAndReplace(application, "#Asc_S_z", TBeam1.combinations[0].result.kT_Mz.Asc * 10000.0);
                FindAndReplace(application, "#asc_z", TBeam1.combinations[0].result.kT_Mz.asc * 1000.0);
                FindAndReplace(application, "#Asc_R_z", Math.Round( TBeam1.combinations[0].result.kT_Mz.Rsc , 3));

                FindAndReplace(application, "#h0s_z", TBeam1.combinations[0].result.kT_Mz.h0s * 1000.0);
                FindAndReplace(application, "#h0sc_z", TBeam1.combinations[0].result.kT_Mz.h0sc * 1000.0);

                FindAndReplace(application, "#ksi_r_z", Math.Round( TBeam1.combinations[0].result.kT_Mz.ksi_r, 5));
                FindAndReplace(application, "#ksi_z", Math.Round( TBeam1.combinations[0].result.kT_Mz.ksi, 5));

                FindAndReplace(application, "#ar_z", Math.Round(TBeam1.combinations[0].result.kT_Mz.ar, 5));
                FindAndReplace(application, "#am_z", Math.Round(TBeam1.combinations[0].result.kT_Mz.am, 5));

                // The template wraps alternative texts between paired markers. The kept branch
                // loses only its markers. The other branch is removed together with its markers by
                // a wildcard pattern whose brackets are escaped and where ?@ spans the characters
                // between opening and closing marker. For example, am 0.30 against ar 0.25 keeps
                // the am_more_ar_z text, and equal values keep the am_less_ar_z text.
                if (TBeam1.combinations[0].result.kT_Mz.am > TBeam1.combinations[0].result.kT_Mz.ar)
                {
                    FindAndReplace(application, "[am_more_ar_z]", "");
                    FindAndReplace(application, "[am_more_ar_z]", "");

                    FindAndReplace(application, "(\\[am_less_ar_z\\])(?@)(\\[am_less_ar_z\\])", "", true);

                }
                else
                {
                    FindAndReplace(application, "[am_less_ar_z]", "");
                    FindAndReplace(application, "[am_less_ar_z]", "");

                    FindAndReplace(application, "(\\[am_more_ar_z\\])(?@)(\\[am_more_ar_z\\])", "", true);

                }

                // Same marker scheme for ksi against ksi_r; equality again keeps the
                // ksi_less_ksir_z text.
                if (TBeam1.combinations[0].result.kT_Mz.ksi > TBeam1.combinations[0].result.kT_Mz.ksi_r)
                {
                    FindAndReplace(application, "[ksi_more_ksir_z]", "");
                    FindAndReplace(application, "[ksi_more_ksir_z]", "");

                    FindAndReplace(application, "(\\[ksi_less_ksir_z\\])(?@)(\\[ksi_less_ksir_z\\])", "", true);

                }
                else
                {
                    FindAndReplace(application, "[ksi_less_ksir_z]", "");
                    FindAndReplace(application, "[ksi_less_ksir_z]", "");

                    FindAndReplace(application, "(\\[ksi_more_ksir_z\\])(?@)(\\[ksi_more_ksir_z\\])", "", true);

                }


                FindAndReplace(application, "#x_z", Math.Round(TBeam1.combinations[0].result.kT_Mz.x * 1000.0, 3));

                FindAndReplace(application, "#Mbult_z", Math.Round(TBeam1.combinations[0].result.kT_Mz.Mb / 0.00980665, 3));
                FindAndReplace(application, "#Mscult_z", Math.Round(TBeam1.combinations[0].result.kT_Mz.Msc / 0.00980665, 3));
                // The total moment is Mb plus Msc, converted and rounded like its two parts.
                FindAndReplace(application, "#Mult_z", Math.Round((TBeam1.combinations[0].result.kT_Mz.Mb + TBeam1.combinations[0].result.kT_Mz.Msc) / 0.00980665, 3));

                FindAndReplace(application, "#kT_Mz", TBeam1.combinations[0].result.kT_Mz.value);
                // A kT_Mz value up to and including 1.05 prints the positive verdict, and any
                // larger value prints the negative one.
                if (TBeam1.combinations[0].result.kT_Mz.value <= 1.05)
                {
                    FindAndReplace(application, "#ОБЕСПЕЧЕНА_z", "ОБЕСПЕЧЕНА");
                }
                else
                {
                    FindAndReplace(application, "#ОБЕСПЕЧЕНА_z", "НЕ ОБЕСПЕЧЕНА");
                }


                var SaveDialog = new Microsoft.Win32.SaveFileDialog();
                SaveDialog.Title = "Сохранение отчёта";
                SaveDialog.Filter = "Word документ (*.docx)|*.docx";
                // The suggested name carries the current timestamp, so repeated reports get
                // distinct default names.
                SaveDialog.FileName = "Расчет огнестойкости балки таврового сечения " + DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss");


                // Cancelling the dialog or leaving the name empty skips saving; the document is
                // still closed unsaved below.
                if (SaveDialog.ShowDialog() == true)
                {
                    string fileName = SaveDialog.FileName;

                    if (fileName.Length > 0)
                    {
                        object FileName = fileName;

                        // Only the file name is passed; every other SaveAs argument is left at its
                        // default.
                        document.SaveAs(ref FileName);
                    }
                }

                // Passing false closes the document, and quits Word in finally, without prompting
                // to save changes.
                document.Close(ref FALSE, ref missing, ref missing);

            }
            catch(Exception ex)
            {
                // Any failure, including Word being unavailable, ends in a message box, and the
                // finally block still runs.
                MessageBox.Show(ex.Message);

            }
            finally
            {
                // This runs on success, cancel and error alike, quitting Word and removing the
                // extracted template together with its directory.
                if (application != null) application.Quit(ref FALSE, ref missing, ref missing);
                temporary.Delete(true);
            }
        }


        public event PropertyChangedEventHandler PropertyChanged;

        public void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string prop = "")
        {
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
        /// Depth-first walk that returns false at the first element whose validation has errors; it
        /// checks only elements present in the visual tree at call time.
        /// </summary>
        public bool IsValid(DependencyObject parent)
        {
            // Validation.GetHasError works for controls that have validation rules attached 
            if (Validation.GetHasError(parent))
                return false;

            // Validate all the bindings on the children
            for (int i = 0; i != VisualTreeHelper.GetChildrenCount(parent); ++i)
            {
                DependencyObject child = VisualTreeHelper.GetChild(parent, i);
                // Stops the walk at the first invalid descendant.
                if (!IsValid(child)) { return false; }
            }

            return true;
        }
    }
}
