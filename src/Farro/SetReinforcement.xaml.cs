/*
 * Dialog that turns bar data into a reinforcement area in two ways, by bar count and diameter or
 * by bar spacing and diameter, each for two bar groups. The window is its own data context. Every
 * input setter calls Calculate, which recomputes square1 and square2 and raises change
 * notifications for them. On OK, the area that matches the checked radio button is copied into
 * result and the dialog closes with DialogResult true, after which the caller reads result.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace Farro
{
    /// <summary>
    /// Interaction logic for SetReinforcement.xaml
    /// </summary>
    /// 

    public partial class SetReinforcement : Window, INotifyPropertyChanged
    {
        int _d_count1 = 10;

        /// <summary>
        /// Input setters store the value and recalculate but raise no notification for themselves;
        /// only square1 and square2 notify.
        /// </summary>
        public int d_count1 {
            get { return _d_count1; }
            set { _d_count1 = value;
                Calculate(); }
        }

        int _d_count2 = 10;

        public int d_count2
        {
            get { return _d_count2; }
            set { _d_count2 = value;
                Calculate(); }
        }


        int _count1 = 1;

        public int count1
        {
            get { return _count1; }
            set { _count1 = value;
                Calculate(); }
        }

        int _count2 = 1;

        public int count2
        {
            get { return _count2; }
            set { _count2 = value;
                Calculate(); }
        }


        int _d_step1 = 12;

        public int d_step1
        {
            get { return _d_step1; }
            set { _d_step1 = value;
                Calculate(); }
        }

        int _d_step2 = 12;

        public int d_step2
        {
            get { return _d_step2; }
            set { _d_step2 = value;
                Calculate(); }
        }


        int _step1 = 200;

        public int step1
        {
            get { return _step1; }
            set { _step1 = value;
                Calculate(); }
        }

        int _step2 = 200;

        public int step2
        {
            get { return _step2; }
            set { _step2 = value;
                Calculate(); }
        }


        double _square1 = 0.0;
        public double square1
        {
            get { return _square1; }
            set { _square1 = value;
                OnPropertyChanged("square1"); }
        }

        double _square2 = 0.0;

        public double square2
        {
            get { return _square2; }
            set { _square2 = value;
                OnPropertyChanged("square2"); }
        }


        /// <summary>
        /// Plain property with no change notification; it stays 0 until OK_Click assigns it, and
        /// keeps its previous value if neither radio button is checked.
        /// </summary>
        public double result { get; set; }


        public SetReinforcement()
        {
            InitializeComponent();
            this.DataContext = this;
            // Fills square1 and square2 from the default inputs before the window is shown: 1.571
            // by count and 11.31 by spacing.
            Calculate();
        }

        public void Calculate()
        {
            // Area of count bars of the given diameter scaled by 0.01: one bar of 10 gives 0.01 ×
            // π × 100 / 4 ≈ 0.785, so the two default groups sum to 1.571.
            var S1_01 = (0.01 * this.count1 * ((Math.PI * Math.Pow(this.d_count1, 2)) * 0.25));
            var S2_01 = (0.01 * this.count2 * ((Math.PI * Math.Pow(this.d_count2, 2)) * 0.25));

            this.square1 = Math.Round((S1_01 + S2_01), 3);

            double num1;
            // 1000 / step is bars per 1000 length units; step 200 with diameter 12 gives 0.01 × 5
            // × 113.1 ≈ 5.655 per group. A step of zero or less contributes nothing instead of
            // dividing by zero.
            if (this.step1 > 0)
            {
                num1 = 0.01 * (1000.0 / this.step1) * ((Math.PI * Math.Pow(this.d_step1, 2)) * 0.25);
            }
            else
            {
                num1 = 0;
            }
            double num2;
            if (this.step2 > 0)
            {
                num2 = 0.01 * (1000.0 / this.step2) * ((Math.PI * Math.Pow(this.d_step2, 2)) * 0.25);
            }
            else
            {
                num2 = 0;
            }

            this.square2 = Math.Round((num1 + num2), 3);
        }

        private void OK_Click(object sender, RoutedEventArgs e)
        {
            if (this.count.IsChecked == true)
            {
                this.result = this.square1;
            }
            else if (this.step.IsChecked == true)
            {
                this.result = this.square2;
            }

            // Setting DialogResult on a modal window makes ShowDialog return true to the caller.
            DialogResult = true;
            this.Close();

        }


        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Setters pass the name explicitly; when it is omitted, CallerMemberName supplies the
        /// calling member's name.
        /// </summary>
        public void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string prop = "")
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(prop));
            }
        }
    }
}
