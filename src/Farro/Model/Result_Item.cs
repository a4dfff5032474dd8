/*
 * Plain data holder for one check result: the main figure value plus the intermediate quantities
 * of that calculation, with no validation and no change notification, so a view sees changes only
 * when the whole item is replaced in Result.
 */
using System;

namespace Farro.Model
{
    class Result_Item
    {
        /// <summary>
        /// Kept at full precision; only the value getter rounds.
        /// </summary>
        private double _value;

        private double _ksi_r;
        private double _ar;
        private double _am;
        private double _As;
        private double _as;
        private double _Rs;
        private double _Asc;
        private double _Asc_tr;
        private double _asc;
        private double _Rsc;

        private double _x;
        private double _ksi;

        private double _h0s;
        private double _h0sc;
        private double _h0b;

        private double _Mb;
        private double _Msc;
        private double _Ms;

        private double _e;

        private double _qult1;
        private double _qb2;
        private double _qsw2;

        public double value
        {
            set { _value = value; }
            // Rounds to three decimals on every read, e.g. a stored 0.98765 reads as 0.988, while
            // the stored number stays unchanged; Math.Round's default rounds exact midpoints to
            // the even digit.
            get
            {
                return Math.Round(_value, 3);
            }
        }

        public double ksi_r
        {
            set { _ksi_r = value; }
            get { return _ksi_r; }
        }

        public double ar
        {
            set { _ar = value; }
            get { return _ar; }
        }

        public double am
        {
            set { _am = value; }
            get { return _am; }
        }

        public double As
        {
            set { _As = value; }
            get { return _As; }
        }

        /// <summary>
        /// Backed by _as, while As uses _As; the two property names differ only in letter case, so
        /// this one is spelled aS.
        /// </summary>
        public double aS
        {
            set { _as = value; }
            get { return _as; }
        }

        public double Rs
        {
            set { _Rs = value; }
            get { return _Rs; }
        }

        public double Asc
        {
            set { _Asc = value; }
            get { return _Asc; }
        }

        public double Asc_tr
        {
            set { _Asc_tr = value; }
            get { return _Asc_tr; }
        }

        public double asc
        {
            set { _asc = value; }
            get { return _asc; }
        }

        public double Rsc
        {
            set { _Rsc = value; }
            get { return _Rsc; }
        }

        public double x
        {
            set { _x = value; }
            get { return _x; }
        }

        public double ksi
        {
            set { _ksi = value; }
            get { return _ksi; }
        }

        public double h0s
        {
            set { _h0s = value; }
            get { return _h0s; }
        }

        public double h0sc
        {
            set { _h0sc = value; }
            get { return _h0sc; }
        }

        public double h0b
        {
            set { _h0b = value; }
            get { return _h0b; }
        }

        public double Mb
        {
            set { _Mb = value; }
            get { return _Mb; }
        }

        public double Msc
        {
            set { _Msc = value; }
            get { return _Msc; }
        }

        public double Ms
        {
            set { _Ms = value; }
            get { return _Ms; }
        }

        public double e
        {
            set { _e = value; }
            get { return _e; }
        }

        /// <summary>
        /// This and all other getters except value return the stored number unrounded.
        /// </summary>
        public double Qult1
        {
            set { _qult1 = value; }
            get { return _qult1; }
        }

        public double Qb2
        {
            set { _qb2 = value; }
            get { return _qb2; }
        }

        public double Qsw2
        {
            set { _qsw2 = value; }
            get { return _qsw2; }
        }
    }
}
