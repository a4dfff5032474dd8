/*
 * Holds one set of nine load components for data binding: N, M and Q along x, y and z. Each setter
 * stores the value and raises PropertyChanged with the property's name. Only Nx, Ny and Nz are
 * validated; the indexer flags them when positive, so zero or negative values pass.
 */
namespace Farro.Model
{
    using System.ComponentModel;

    class Force : IDataErrorInfo, INotifyPropertyChanged
    {
        /// <summary>
        /// Backing fields start at 0, so a new Force carries no load and reports no error until
        /// values are set.
        /// </summary>
        private double _Nx;
        public double Nx
        {
            get { return _Nx; }
            set
            {
                _Nx = value;
                OnPropertyChanged("Nx");
            }
        }

        private double _Ny;
        public double Ny
        {
            get { return _Ny; }
            set
            {
                _Ny = value;
                OnPropertyChanged("Ny");
            }
        }

        private double _Nz;
        public double Nz
        {
            get { return _Nz; }
            set
            {
                _Nz = value;
                OnPropertyChanged("Nz");
            }
        }

        private double _Mx;
        public double Mx
        {
            get { return _Mx; }
            set
            {
                _Mx = value;
                OnPropertyChanged("Mx");
            }
        }

        private double _My;
        public double My
        {
            get { return _My; }
            set
            {
                _My = value;
                OnPropertyChanged("My");
            }
        }

        private double _Mz;
        public double Mz
        {
            get { return _Mz; }
            set
            {
                _Mz = value;
                OnPropertyChanged("Mz");
            }
        }

        private double _Qx;
        public double Qx
        {
            get { return _Qx; }
            set
            {
                _Qx = value;
                OnPropertyChanged("Qx");
            }
        }

        private double _Qy;
        public double Qy
        {
            get { return _Qy; }
            set
            {
                _Qy = value;
                OnPropertyChanged("Qy");
            }
        }

        private double _Qz;
        public double Qz
        {
            get { return _Qz; }
            set
            {
                _Qz = value;
                OnPropertyChanged("Qz");
            }
        }

        /// <summary>
        /// Example: Ny = -0.29 returns null and Ny = 0.1 returns "error". Names other than the
        /// three N components, such as Mx or Qz, always return null.
        /// </summary>
        public string this[string columnName]
        {
            get
            {
                string result = null;
                switch (columnName)
                {
                    case "Nx":
                        if (Nx > 0)
                            result = "error";
                        break;
                    case "Ny":
                        if (Ny > 0)
                            result = "error";
                        break;
                    case "Nz":
                        if (Nz > 0)
                            result = "error";
                        break;
                }
                return result;
            }
        }
        /// <summary>
        /// Always null, so an IDataErrorInfo consumer sees only per-property messages.
        /// </summary>
        public string Error
        {
            get { return null; }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// There is no CallerMemberName default here, so every call must supply the name. The
        /// setters pass literal strings, which must be kept in step if a property is renamed.
        /// </summary>
        public void OnPropertyChanged(string prop)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(prop));
        }
    }
}
