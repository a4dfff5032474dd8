/*
 * Holds the bar areas of one Combination: As1S–As4S, Au1S–Au4S and Asw1S–Asw2S, each raising
 * PropertyChanged on every assignment. Fplate reads As1S–As4S and Asw1S–Asw2S and pairs each with
 * the Construction Rebar of the same number. For example, get_M uses As1S with As1's RsT and EsT.
 * The numbering must stay aligned between the two classes.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Farro.Model
{
    class Reinforcement : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        public void OnPropertyChanged([CallerMemberName] string prop = "") // Implement INotifyPropertyChanged interface
        {
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(prop));
        }

        /// <summary>
        /// All areas start at 0. Fplate's constructor sets As1S to 0.000565 for its first
        /// combination and copies that value into As2S–As4S.
        /// </summary>
        private double _As1S;
        private double _As2S;
        private double _As3S;
        private double _As4S;

        private double _Au1S;
        private double _Au2S;
        private double _Au3S;
        private double _Au4S;

        /// <summary>
        /// Asw1S feeds the x-direction shear and moment-shear checks in Fplate, Asw2S the
        /// y-direction ones; Fplate sets both to 0.
        /// </summary>
        private double _Asw1S;
        private double _Asw2S;

        public double As1S
        {
            set
            {
                _As1S = value;
                OnPropertyChanged("As1S");
            }
            get
            {
                return _As1S;
            }
        }
        public double As2S
        {
            set
            {
                _As2S = value;
                OnPropertyChanged("As2S");
            }
            get
            {
                return _As2S;
            }
        }
        public double As3S
        {
            set
            {
                _As3S = value;
                OnPropertyChanged("As3S");
            }
            get
            {
                return _As3S;
            }
        }
        public double As4S
        {
            set
            {
                _As4S = value;
                OnPropertyChanged("As4S");
            }
            get
            {
                return _As4S;
            }
        }
        public double Au1S
        {
            set
            {
                _Au1S = value;
                OnPropertyChanged("Au1S");
            }
            get
            {
                return _Au1S;
            }
        }
        public double Au2S
        {
            set
            {
                _Au2S = value;
                OnPropertyChanged("Au2S");
            }
            get
            {
                return _Au2S;
            }
        }
        public double Au3S
        {
            set
            {
                _Au3S = value;
                OnPropertyChanged("Au3S");
            }
            get
            {
                return _Au3S;
            }
        }
        public double Au4S
        {
            set
            {
                _Au4S = value;
                OnPropertyChanged("Au4S");
            }
            get
            {
                return _Au4S;
            }
        }
        public double Asw1S
        {
            set
            {
                _Asw1S = value;
                OnPropertyChanged("Asw1S");
            }
            get
            {
                return _Asw1S;
            }
        }
        public double Asw2S
        {
            set
            {
                _Asw2S = value;
                OnPropertyChanged("Asw2S");
            }
            get
            {
                return _Asw2S;
            }
        }
    }
}
