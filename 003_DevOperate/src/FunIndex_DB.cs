/*
 * Plain data holder pairing an integer proid and an Identity string with a FunVal string, all
 * settable.
 */
using DevOperat;

namespace DevOperate
{
    public class FunIndex_DB
    {
        private int _proid;

        public int proid
        {
            get { return _proid; }
            set { _proid = value; }
        }

        /// <summary>
        /// The product the row belongs to.
        /// </summary>
        public string Identity { get; set; }

        private string _funval;

        /// <summary>
        /// Set with no checks, so null or empty values pass straight through.
        /// </summary>
        public string FunVal
        {
            get { return _funval; }
            set { _funval = value; }
        }

    }
}
