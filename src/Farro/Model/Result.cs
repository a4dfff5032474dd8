/*
 * Collects the result items of one Combination: one Result_Item for each of N, M, Q1, Q2 and MQ in
 * the x, y and z directions. Every field starts with its own Result_Item, so code may write into
 * an item's properties without assigning one first, as Fplate.get_MQ does with value. Replacing an
 * item through its property raises PropertyChanged. Changing a property inside an existing item
 * raises nothing, because Result_Item has no change notification.
 */
using System.ComponentModel;

namespace Farro.Model
{
    class Result : INotifyPropertyChanged
    {
        /// <summary>
        /// Fplate writes the x and y items of M, Q1, Q2 and MQ; the N items and every z item are
        /// not written by it and keep their initial Result_Item.
        /// </summary>
        private Result_Item _kT_Nx = new Result_Item();
        private Result_Item _kT_Ny = new Result_Item();
        private Result_Item _kT_Nz = new Result_Item();

        private Result_Item _kT_Mx = new Result_Item();
        private Result_Item _kT_My = new Result_Item();
        private Result_Item _kT_Mz = new Result_Item();

        private Result_Item _kT_Q1x = new Result_Item();
        private Result_Item _kT_Q1y = new Result_Item();
        private Result_Item _kT_Q1z = new Result_Item();

        private Result_Item _kT_Q2x = new Result_Item();
        private Result_Item _kT_Q2y = new Result_Item();
        private Result_Item _kT_Q2z = new Result_Item();

        private Result_Item _kT_MQx = new Result_Item();
        private Result_Item _kT_MQy = new Result_Item();
        private Result_Item _kT_MQz = new Result_Item();
       

        public Result_Item kT_Nx
        {
            set
            {
                _kT_Nx = value;
                OnPropertyChanged("kT_Nx");
            }
            get { return _kT_Nx; }
        }

        public Result_Item kT_Ny
        {
            set
            {
                _kT_Ny = value;
                OnPropertyChanged("kT_Ny");
            }
            get { return _kT_Ny; }
        }

        public Result_Item kT_Nz
        {
            set
            {
                _kT_Nz = value;
                OnPropertyChanged("kT_Nz");
            }
            get { return _kT_Nz; }
        }

        /// <summary>
        /// Fplate.get_M assigns here the Result_Item returned by strength_calculation.Bending,
        /// which replaces the object instead of updating the old one.
        /// </summary>
        public Result_Item kT_Mx
        {
            set
            {
                _kT_Mx = value;
                OnPropertyChanged("kT_Mx");
            }
            get { return _kT_Mx; }
        }

        public Result_Item kT_My
        {
            set
            {
                _kT_My = value;
                OnPropertyChanged("kT_My");
            }
            get { return _kT_My; }
        }

        public Result_Item kT_Mz
        {
            set
            {
                _kT_Mz = value;
                OnPropertyChanged("kT_Mz");
            }
            get { return _kT_Mz; }
        }

        public Result_Item kT_Q1x
        {
            set
            {
                _kT_Q1x = value;
                OnPropertyChanged("kT_Q1x");
            }
            get { return _kT_Q1x; }
        }

        public Result_Item kT_Q1y
        {
            set
            {
                _kT_Q1y = value;
                OnPropertyChanged("kT_Q1y");
            }
            get { return _kT_Q1y; }
        }

        public Result_Item kT_Q1z
        {
            set
            {
                _kT_Q1z = value;
                OnPropertyChanged("kT_Q1z");
            }
            get { return _kT_Q1z; }
        }

        public Result_Item kT_Q2x
        {
            set
            {
                _kT_Q2x = value;
                OnPropertyChanged("kT_Q2x");
            }
            get { return _kT_Q2x; }
        }

        public Result_Item kT_Q2y
        {
            set
            {
                _kT_Q2y = value;
                OnPropertyChanged("kT_Q2y");
            }
            get { return _kT_Q2y; }
        }

        public Result_Item kT_Q2z
        {
            set
            {
                _kT_Q2z = value;
                OnPropertyChanged("kT_Q2z");
            }
            get { return _kT_Q2z; }
        }

        /// <summary>
        /// Besides being replaced, kT_MQx and kT_MQy are updated in place when their moment is
        /// zero, and that path notifies no one.
        /// </summary>
        public Result_Item kT_MQx
        {
            set
            {
                _kT_MQx = value;
                OnPropertyChanged("kT_MQx");
            }
            get { return _kT_MQx; }
        }

        public Result_Item kT_MQy
        {
            set
            {
                _kT_MQy = value;
                OnPropertyChanged("kT_MQy");
            }
            get { return _kT_MQy; }
        }

        public Result_Item kT_MQz
        {
            set
            {
                _kT_MQz = value;
                OnPropertyChanged("kT_MQz");
            }
            get { return _kT_MQz; }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The property name is required, since there is no CallerMemberName default.
        /// </summary>
        public void OnPropertyChanged(string prop) // Implement INotifyPropertyChanged interface
        {
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(prop));
        }
    }
}
