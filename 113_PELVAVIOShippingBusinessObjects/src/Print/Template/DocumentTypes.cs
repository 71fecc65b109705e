using System;
using System.Xml.Serialization;

namespace PELVAVIO.Shipping.BusinessObjects.Print.Template
{
    /// <summary>
    /// Info about the document itself and any matching or same scoped document types
    /// </summary>
    [Serializable]
    public class DocumentTypes : BaseModel
    {
        #region Declarations

        /// <summary>
        /// All three types start as NONE and are written as XML attributes holding the enum names.
        /// </summary>
        private TemplateType _TemplateType;
        private DocumentType _DocumentType;
        /// <summary>
        /// Uses the same enum as DocumentType. It holds the broader type that the specific one
        /// belongs to.
        /// </summary>
        private DocumentType _BaseDocumentType;

        #endregion

        #region Constructors

        public DocumentTypes() 
        {
            this.TemplateType = TemplateType.NONE;
            this.DocumentType = DocumentType.NONE;
            this.BaseDocumentType = DocumentType.NONE;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Report/Label/POD
        /// </summary>
        [XmlAttribute("TemplateType")]
        public TemplateType TemplateType
        {
            get { return _TemplateType; }
            set
            {
                this._TemplateType = value;
                OnPropertyChanged("TemplateType");
            }
        }

        /// <summary>
        /// Specific document type that you want to print i.e INVC, MAN NATI, INBD
        /// </summary>
        [XmlAttribute("DocumentType")]
        public DocumentType DocumentType
        {
            get { return _DocumentType; }
            set
            {
                this._DocumentType = value;
                OnPropertyChanged("DocumentType");
            }
        }

        /// <summary>
        /// Base Document Type of the Specific document you wish to print (i.e MAN)
        /// </summary>
        [XmlAttribute("BaseDocumentType")]
        public DocumentType BaseDocumentType
        {
            get { return _BaseDocumentType; }
            set
            {
                this._BaseDocumentType = value;
                OnPropertyChanged("BaseDocumentType");
            }
        }

        #endregion
    }
}
