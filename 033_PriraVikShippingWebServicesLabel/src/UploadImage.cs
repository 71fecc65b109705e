/*
 * Holds the state of one image upload: the image bytes, an optional image id, a success flag and
 * an error message, with the id setter also maintaining a derived flag.
 */
using System.Web;
using System.Xml.Serialization;
using System.Security.Cryptography.X509Certificates;
using System.Web.Services.Protocols;
using System.ServiceModel;
using PriraVik.Shipping.WebServices.Labels.WebUpload;

namespace PriraVik.Shipping.WebServices.Labels
{
    public class UploadImage
    {
        /// <summary>
        /// Read-only; it changes only through the ImageId setter.
        /// </summary>
        public bool ImageIDSet
        {
            get { return _imageIDSet;}
        }
        public bool  UploadSuccess
        {
            get { return _UploadSuccess;}
            set { _UploadSuccess = value;}			
        }
        public string ErrorMessage
        {
            get { return _ErrorMessage;}
            set { _ErrorMessage = value;}
        }
        public ImageId? ImageId
        {
            get { return _imageId; }
            set
            {
                _imageId = value;
                // Null clears the flag and any non-null id sets it, so the flag always matches
                // _imageId.
                _imageIDSet = value == null ? false : true;
            }
        }
        public byte[] Image
        {
            get { return _image; }
            set { _image = value; }
        }

        private ImageId? _imageId = null;
        private bool _imageIDSet = false;
        private bool _UploadSuccess = false;
        private string _ErrorMessage = "";
        /// <summary>
        /// Starts empty rather than null.
        /// </summary>
        private byte[] _image = new byte[0];
    }
}
