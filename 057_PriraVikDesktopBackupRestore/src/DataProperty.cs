/*
 * Holds a current and a previous identity value as a mutable pair; both read -1 until a caller
 * assigns them, and nothing here keeps them in step.
 */
namespace PriraVik.Desktop.BackupRestore
{
    public class DataProperty
    {
        private int _currentIdentity = -1;
        public int CurrentIdentity
        {
            get { return _currentIdentity; }
            set { _currentIdentity = value; }
        }

        private int _previousIdentity = -1;
        public int PreviousIdentity
        {
            get { return _previousIdentity; }
            set { _previousIdentity = value; }
        }
    }
}
