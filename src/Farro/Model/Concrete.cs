/*
 * Holds the material constants of one concrete for data binding. Assigning Type fills Tcr, p,
 * lambda and c from a fixed three-entry table. Assigning Class fills Rbn, Rbtn and Eb from a
 * five-entry table and copies them into RbT, RbtT and EbT. Every setter raises PropertyChanged
 * with the property's name, so a bound view sees each derived value change as well as the choice
 * itself. The constructor and set both go through these setters, so a new instance starts with
 * table values for every constant except T, which stays 0.
 */
namespace Farro.Model
{
    using System;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;

    class Concrete : IDataErrorInfo, INotifyPropertyChanged
    {
        private string _Type;
        public string Type
        {
            get { return _Type; }
            set
            {
                _Type = value;
                // A Type string that matches none of the three cases leaves Tcr, p, lambda and c
                // at their previous values, but _Type still changes and the notification still
                // fires. Matching is exact and case-sensitive, as with any C# switch on strings.
                switch(_Type)
                {
                    case "Бетон тяжелый на силикатном заполнителе":
                        Tcr = 500;
                        p = 2350;
                        lambda = 1.0425;
                        c = 1.0835;
                        break;
                    case "Бетон тяжелый на карбонатном заполнителе":
                        Tcr = 600;
                        p = 2350;
                        lambda = 0.8925;
                        c = 1.0835;
                        break;
                    case "Конструкционный керамзитобетон":
                        Tcr = 600;
                        p = 1600;
                        lambda = 0.306;
                        c = 1.019;
                        break;
                }
                OnPropertyChanged("Type");
            }
        }

        private string _Class;
        public string Class
        {
            get { return _Class; }
            set
            {
                _Class = value;
                // As with Type, an unlisted class string such as "B45" keeps the previous Rbn,
                // Rbtn and Eb, and the copy below still runs.
                switch(_Class)
                {
                    case "B20":
                        Rbn = 15;
                        Rbtn = 1.35;
                        Eb = 27500;
                        break;
                    case "B25":
                        Rbn = 18.5;
                        Rbtn = 1.55;
                        Eb = 30000;
                        break;
                    case "B30":
                        Rbn = 22;
                        Rbtn = 1.75;
                        Eb = 32500;
                        break;
                    case "B35":
                        Rbn = 25.5;
                        Rbtn = 1.95;
                        Eb = 34500;
                        break;
                    case "B40":
                        Rbn = 29;
                        Rbtn = 2.1;
                        Eb = 36000;
                        break;
                }
                // Every assignment of Class resets the three T values to the base ones, so
                // anything written to RbT, RbtT or EbT earlier is lost. Assign Class first and
                // adjust the T values afterwards. Example: Class = "B30" gives Rbn = 22 and then
                // RbT = 22.
                RbT = Rbn;
                RbtT = Rbtn;
                EbT = Eb;
                OnPropertyChanged("Class");
            }
        }

        private double _Tcr;
        public double Tcr
        { 
            get { return _Tcr; }
            set
            {
                _Tcr = value;
                OnPropertyChanged("Tcr");
            }
        }

        private double _p;
        public double p
        { 
            get { return _p; }
            set
            {
                _p = value;
                OnPropertyChanged("p");
            }
        }

        private double _lambda;
        public double lambda
        {
            get { return _lambda; }
            set
            {
                _lambda = value;
                OnPropertyChanged("lambda");
            }
        }

        private double _c;
        public double c
        { 
            get { return _c; }
            set
            {
                _c = value;
                OnPropertyChanged("c");
            }
        }

        private double _Rbn;
        public double Rbn
        { 
            get { return _Rbn; }
            set
            {
                _Rbn = value;
                OnPropertyChanged("Rbn");
            }
        }

        private double _RbT;
        public double RbT
        { 
            get { return _RbT; }
            set
            {
                _RbT = value;
                OnPropertyChanged("RbT");
            }
        }

        private double _Rbtn;
        public double Rbtn
        { 
            get { return _Rbtn; }
            set
            {
                _Rbtn = value;
                OnPropertyChanged("Rbtn");
            }
        }

        private double _RbtT;
        public double RbtT
        { 
            get { return _RbtT; }
            set
            {
                _RbtT = value;
                OnPropertyChanged("RbtT");
            }
        }

        private double _Eb;
        public double Eb
        { 
            get { return _Eb; }
            set
            {
                _Eb = value;
                OnPropertyChanged("Eb");
            }
        }

        private double _EbT;
        public double EbT
        { 
            get { return _EbT; }
            set
            {
                _EbT = value;
                OnPropertyChanged("EbT");
            }
        }

        /// <summary>
        /// Neither table nor the constructor touches T, so it stays 0 until set directly, and the
        /// indexer never checks it.
        /// </summary>
        private double _T;
        public double T
        { 
            get { return _T; }
            set
            {
                _T = value;
                OnPropertyChanged("T");
            }
        }

        /// <summary>
        /// Assigns Type before Class. The two setters write disjoint properties, so the resulting
        /// values do not depend on this order; only the sequence of change notifications does.
        /// </summary>
        public void set(string dType, string dClass)
        {
            Type = dType;
            Class = dClass;
        }

        public Concrete()
        {
            // Defaults go through the setters, so PropertyChanged is raised here too, before any
            // handler could have been attached.
            Type = "Бетон тяжелый на силикатном заполнителе";
            Class = "B25";
        }

        /// <summary>
        /// Serves IDataErrorInfo. For Tcr, p, lambda, c, Rbn, Rbtn and Eb, a value of zero or less
        /// yields "error". Any other name, including RbT, RbtT, EbT and T, yields null, meaning no
        /// error.
        /// </summary>
        public string this[string columnName]
        {
            get
            {
                string result = null;
                switch(columnName)
                {
                    case "Tcr":
                        if (Tcr <= 0)
                            result = "error";
                        break;
                    case "p":
                        if (p <= 0)
                            result = "error";
                        break;
                    case "lambda":
                        if (lambda <= 0)
                            result = "error";
                        break;
                    case "c":
                        if (c <= 0)
                            result = "error";
                        break;
                    case "Rbn":
                        if (Rbn <= 0)
                            result = "error";
                        break;
                    case "Rbtn":
                        if (Rbtn <= 0)
                            result = "error";
                        break;
                    case "Eb":
                        if (Eb <= 0)
                            result = "error";
                        break;
                }
                return result;
            }
        }
        /// <summary>
        /// Always null, so errors are reported only per property through the indexer.
        /// </summary>
        public string Error
        {
            get { return null; }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Every setter in this class passes its name explicitly, so the CallerMemberName default
        /// applies only when a caller omits the argument.
        /// </summary>
        public void OnPropertyChanged([CallerMemberName] string prop = "")
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(prop));
        }
    }
}
