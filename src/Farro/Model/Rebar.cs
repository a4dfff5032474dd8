/*
 * Describes one reinforcing bar: its class, the normal strengths Rsn, Rscn and Rsw with modulus
 * Es, their heated counterparts RsT, RscT, RswT and EsT, and S and T. Setting Class loads the
 * normal values from a fixed table, copies them into the heated ones and calls heated(). Setting T
 * stores the temperature and calls heated() again, so the heated values follow the latest Class
 * and T. set applies class, then S, then T, so after it the heated values match the new T rather
 * than the one in place when Class changed.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Farro.Model
{
    class Rebar : IDataErrorInfo, INotifyPropertyChanged
    {
        private string _Class;

        private double _Rsn;
        private double _RsT;

        private double _Rscn;
        private double _RscT;

        private double _Rsw;
        private double _RswT;

        private double _Es;
        private double _EsT;

        private double _S;
        private double _T;

        public string  Class
        {
            set
            {
                _Class = value;
                // Strings other than the four listed leave Rsn and Rsw at their previous values (0
                // for a new bar), and heated() then matches no case, so the heated values stay
                // equal to the normal ones.
                switch (_Class)
                {
                    case "A240":
                        Rsn = 240;
                        Rsw = 170;
                        break;
                    case "A400":
                        Rsn = 400;
                        Rsw = 280;
                        break;
                    case "A500":
                        Rsn = 500;
                        Rsw = 300;
                        break;
                    case "B500":
                        Rsn = 500;
                        Rsw = 300;
                        break;
                }
                // Every class change resets the heated values to the normal ones, then heated()
                // reduces them again for the current T.
                RsT = Rsn;
                // After any class change Rscn equals Rsn, and Es is 200000 for every class.
                Rscn = Rsn;
                RscT = Rscn;
                RswT = Rsw;
                Es = 200000;
                EsT = Es;
                // Uses the T already stored, which is 0 for a fresh bar and so falls in the band
                // below 250.
                heated();

                OnPropertyChanged("Class");
            }

            get { return _Class; }
        }

        public double Rsn
        {
            set
            {
                _Rsn = value; 
                OnPropertyChanged("Rsn");
            }
            get { return _Rsn; }
        }

        public double RsT
        {
            set
            {
                // Heated values are rounded to whole numbers on every assignment; the normal
                // values are stored unrounded.
                _RsT = Math.Round(value, 0);
                OnPropertyChanged("RsT");
            }
            get { return _RsT; }
        }

        public double Rscn
        {
            set
            {
                _Rscn = value; 
                OnPropertyChanged("Rscn");
            }
            get { return _Rscn; }
        }

        public double RscT
        {
            set
            {
                _RscT = Math.Round(value, 0);
                OnPropertyChanged("RscT");
            }
            get { return _RscT; }
        }

        public double Rsw
        {
            set
            {
                _Rsw = value;
                OnPropertyChanged("Rsw");
            }
            get { return _Rsw; }
        }

        public double RswT
        {
            set
            {
                _RswT = Math.Round(value, 0);
                OnPropertyChanged("RswT");
            }
            get { return _RswT; }
        }

        public double Es
        {
            set
            {
                _Es = value;
                OnPropertyChanged("Es");
            }
            get { return _Es; }
        }

        public double EsT
        {
            set
            {
                _EsT = Math.Round(value, 0);
                OnPropertyChanged("EsT");
            }
            get { return _EsT; }
        }


        public double S
        {
            set
            {
                _S = value;
                OnPropertyChanged("S");
            }
            get { return _S; }
        }

        public double T
        {
            set
            {
                // T is stored before heated() runs because heated() reads it.
                _T = value;
                heated();
                OnPropertyChanged("T");
            }
            get { return _T; }
        }

        /// <summary>
        /// Defaults to A500 with S = 0 and T = 20.
        /// </summary>
        public Rebar()
        {
            set("A500");
        }

        public Rebar(string dClass)
        {
            set(dClass);
        }

        /// <summary>
        /// With the default dS of 0, the S check in the indexer reports an error until a positive S
        /// is assigned.
        /// </summary>
        public void set(string dClass, double dS = 0, double dT = 20)
        {
            Class = dClass;
            S = dS;
            T = dT;
        }

        /// <summary>
        /// Every class has three bands. Below 250 the heated values equal the normal ones. From 250
        /// up to the class limit (510 for A240, 550 for A400, 520 for A500, 430 for B500) the
        /// strengths are scaled by k1 and Es by k2. At or above the limit all four are set to 1.
        /// Example for A500 at T = 250: k1 ≈ 0.9703, so RsT ≈ 485.2 rounds to 485 and RswT ≈ 291.1
        /// rounds to 291.
        /// </summary>
        public void heated()
        {
            switch (Class)
            {
                case "A240":
                    if (T >= 510)
                    {
                        RsT = 1;
                        RscT = 1;
                        RswT = 1;
                        EsT = 1;
                    }
                    else
                    {
                        if ((T >= 250) && (T < 510))
                        {
                            // A240 and A400 share this k1 curve and the k2 curve below; A500 has
                            // its own k1, and B500 has its own k1 and k2.
                            double k1 = 0.8541 * Math.Sin(0.003444 * T + 0.2732) + 0.2418 * Math.Sin(0.00779 * T + 0.05131);
                            RsT = k1 * Rsn;
                            // In this band RscT comes from RsT and so from Rsn, whereas below 250
                            // it is copied from Rscn.
                            RscT = RsT;
                            RswT = k1 * Rsw;

                            double k2 = 1.027 * Math.Sin(0.001059 * T + 1.78);
                            EsT = k2 * Es;
                        }
                        else
                        {
                            RsT = Rsn;
                            RscT = Rscn;
                            RswT = Rsw;
                            EsT = Es;
                        }
                    }
                    break;

                case "A400":
                    if (T >= 550)
                    {
                        RsT = 1;
                        RscT = 1;
                        RswT = 1;
                        EsT = 1;
                    }
                    else
                    {
                        if ((T >= 250) && (T < 550))
                        {
                            double k1 = 0.8541 * Math.Sin(0.003444 * T + 0.2732) + 0.2418 * Math.Sin(0.00779 * T + 0.05131);
                            RsT = k1 * Rsn;
                            RscT = RsT;
                            RswT = k1 * Rsw;

                            double k2 = 1.027 * Math.Sin(0.001059 * T + 1.78);
                            EsT = k2 * Es;
                        }
                        else
                        {
                            RsT = Rsn;
                            RscT = Rscn;
                            RswT = Rsw;
                            EsT = Es;
                        }
                    }
                    break;

                case "A500":
                    if (T >= 520)
                    {
                        RsT = 1;
                        RscT = 1;
                        RswT = 1;
                        EsT = 1;
                    }
                    else
                    {
                        if ((T >= 250) && (T < 520))
                        {
                            double k1 = 0.9349 * Math.Sin(0.002872 * T + 0.6785) + 0.3196 * Math.Sin(0.005587 * T + 1.589);
                            RsT = k1 * Rsn;
                            RscT = RsT;
                            RswT = k1 * Rsw;

                            double k2 = 1.027 * Math.Sin(0.001059 * T + 1.78);
                            EsT = k2 * Es;
                        }
                        else
                        {
                            RsT = Rsn;
                            RscT = Rscn;
                            RswT = Rsw;
                            EsT = Es;
                        }
                    }
                    break;

                case "B500":
                    if (T >= 430)
                    {
                        RsT = 1;
                        RscT = 1;
                        RswT = 1;
                        EsT = 1;
                    }
                    else
                    {
                        if ((T >= 250) && (T < 430))
                        {
                            double k1 = 0.7422 * Math.Sin(0.003246 * T + 0.5947) + 0.2802 * Math.Sin(0.007875 * T + 0.1969);
                            RsT = k1 * Rsn;
                            RscT = RsT;
                            RswT = k1 * Rsw;

                            double k2 = 1.049 * Math.Sin(0.001234 * T + 1.832);
                            EsT = k2 * Es;
                        }
                        else
                        {
                            RsT = Rsn;
                            RscT = Rscn;
                            RswT = Rsw;
                            EsT = Es;
                        }
                    }
                    break;
            }
        }


        /// <summary>
        /// Checks only the normal values and S; the heated values, T and Class have no check, and
        /// any other name yields null.
        /// </summary>
        public string this[string columnName]
        {
            get
            {
                string result = null;
                switch (columnName)
                {
                    case "Rsn":
                        if (Rsn <= 0) result = "error";
                        break;
                    case "Rscn":
                        if (Rscn <= 0) result = "error";
                        break;
                    case "Rsw":
                        if (Rsw <= 0) result = "error";
                        break;
                    case "Es":
                        if (Es <= 0) result = "error";
                        break;
                    case "S":
                        if (S <= 0) result = "error";
                        break;
                }
                return result;
            }
        }

        public string Error
        {
            get { return null; }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// No CallerMemberName default here, so every caller must pass the property name.
        /// </summary>
        public void OnPropertyChanged(string prop)  // Implement INotifyPropertyChanged interface
        {
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(prop));
        }
    }
}
