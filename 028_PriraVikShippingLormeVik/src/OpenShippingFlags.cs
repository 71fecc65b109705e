/*
 * Holds nine yes/no permissions for an open shipment and converts them to and from one string of Y
 * and N characters. That string is exposed as FSMS tagged field 541, with one character per flag
 * in a fixed order.
 */
using PriraVik.BusinessObjects.Shipping;

namespace PriraVik.Shipping.LormeVik
{
    public class OpenShippingFlags
    {
        /// <summary>
        /// Every flag starts false, so a new instance reports "NNNNNNNNN" as its flag string.
        /// </summary>
        public OpenShippingFlags()
        {
            Create = false;
            Route = false;
            Rate = false;
            Add = false;
            EditPiece = false;
            EditShipment = false;
            DeletePiece = false;
            DeleteShipment = false;
            Confirm = false;
        }

        public bool Create
        {
            get;
            set;
        }

        public bool Route
        {
            get;
            set;
        }

        public bool Rate
        {
            get;
            set;
        }

        public bool Add
        {
            get;
            set;
        }

        public bool EditPiece
        {
            get;
            set;
        }

        public bool EditShipment
        {
            get;
            set;
        }

        public bool DeletePiece
        {
            get;
            set;
        }

        public bool DeleteShipment
        {
            get;
            set;
        }

        public bool Confirm
        {
            get;
            set;
        }

        [FSMSTaggedFieldID("541", 0)]
        public string OpenShipFlags
        {
            get
            {
                // Characters are appended in the same order the setter reads them; the getter
                // always returns exactly nine characters.
                string flgs = "";
                flgs += Value(Create);
                flgs += Value(Route);
                flgs += Value(Rate);
                flgs += Value(Add);
                flgs += Value(EditPiece);
                flgs += Value(EditShipment);
                flgs += Value(DeletePiece);
                flgs += Value(DeleteShipment);
                flgs += Value(Confirm);
                return flgs;
            }
            set
            {
                // Only the first nine characters are read and any extra are ignored; a shorter
                // string throws IndexOutOfRangeException and null throws NullReferenceException.
                // Example: "yNYNNNNNY" sets Create, Rate and Confirm true and the rest false.
                char[] c = value.ToCharArray();
                Create = Value(c[0]);
                Route = Value(c[1]);
                Rate = Value(c[2]);
                Add = Value(c[3]);
                EditPiece = Value(c[4]);
                EditShipment = Value(c[5]);
                DeletePiece = Value(c[6]);
                DeleteShipment = Value(c[7]);
                Confirm = Value(c[8]);
            }
        }

        private bool Value(char c)
        {
            // Upper-casing makes 'y' and 'Y' both true; any other character, including 'N', a
            // space or a digit, gives false.
            if (c.ToString().ToUpper() == "Y")
            {
                return true;
            }
            else
                return false;
        }

        private string Value(bool b)
        {
            if (b)
            {
                return "Y";
            }
            else
            {
                return "N";
            }
        }

    }
}
