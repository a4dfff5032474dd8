/*
 * Stores the stiffness values of one Combination: EJx, EJy and EJz for normal conditions, and the
 * _T variants for heated ones. Every setter stores the value and raises PropertyChanged, even when
 * the value is unchanged, so bound views refresh when Fplate.Compute writes EJx, EJy, EJx_T and
 * EJy_T.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Farro.Model
{
    class Parameter : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Each setter passes its name explicitly; the CallerMemberName default only applies to a
        /// call without an argument.
        /// </summary>
        public void OnPropertyChanged([CallerMemberName] string prop = "")  // Implement INotifyPropertyChanged interface
        {
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(prop));
        }

        private double _EJx;
        private double _EJy;
        private double _EJz;

        /// <summary>
        /// Written by Fplate's get_stiffness_T from heated moduli; the unsuffixed fields come from
        /// get_stiffness.
        /// </summary>
        private double _EJx_T;
        private double _EJy_T;
        private double _EJz_T;

        public double EJx
        {
            set
            {
                _EJx = value;
                OnPropertyChanged("EJx");
            }
            get
            {
                return _EJx;
            }
        }


        public double EJy
        {
            set
            {
                _EJy = value;
                OnPropertyChanged("EJy");
            }
            get
            {
                return _EJy;
            }
        }


        public double EJz
        {
            set
            {
                _EJz = value;
                OnPropertyChanged("EJz");
            }
            get
            {
                return _EJz;
            }
        }


        public double EJx_T
        {
            set
            {
                _EJx_T = value;
                OnPropertyChanged("EJx_T");
            }
            get
            {
                return _EJx_T;
            }
        }


        public double EJy_T
        {
            set
            {
                _EJy_T = value;
                OnPropertyChanged("EJy_T");
            }
            get
            {
                return _EJy_T;
            }
        }


        public double EJz_T
        {
            set
            {
                _EJz_T = value;
                OnPropertyChanged("EJz_T");
            }
            get
            {
                return _EJz_T;
            }
        }
    }
}
