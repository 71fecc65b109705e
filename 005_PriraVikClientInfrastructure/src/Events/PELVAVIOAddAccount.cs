/*
 * Prism events for account, address and article work on the PELVAVIO side, each identified by its
 * class type through the event aggregator. Add-account sends a payload with a default country code
 * and address type. The two edit events send an Int32, and the address-updated, article-updated
 * and add-article events send a string.
 */
using System;
using System.Windows;
using PriraVik.Client.Infrastructure.Events;
using Microsoft.Practices.Prism.Events;
using PriraVik.BusinessObjects.Enums;

namespace PriraVik.Client.Infrastructure.Events
{
    public class PELVAVIOAddAccount : CompositePresentationEvent<PELVAVIOAddAccountPayload>
    {
        public PELVAVIOAddAccount()
            : base()
        { }
    }

    public class PELVAVIOEditAccount : CompositePresentationEvent<Int32>
    {
        public PELVAVIOEditAccount()
            : base()
        { }
    }

    public class PELVAVIOAddressUpdated : CompositePresentationEvent<string>
    {
        public PELVAVIOAddressUpdated()
            : base()
        { }
    }

    public class PELVAVIOArticleUpdated : CompositePresentationEvent<string>
    {
        public PELVAVIOArticleUpdated()
            : base()
        { }
    }

    public class PELVAVIOEditArticle : CompositePresentationEvent<Int32>
    {
        public PELVAVIOEditArticle()
            : base()
        { }
    }

    public class PELVAVIOAddArtcile : CompositePresentationEvent<string>
    {
        public PELVAVIOAddArtcile()
            : base()
        { }
    }
    public class PELVAVIOAddAccountPayload
    {
        public string DefaultCountryCode { get; set; }
        public PELVAVIOAddressTypes AddressType { get; set; }

        /// <summary>
        /// The country code starts empty and AddressType starts as Unknown rather than any real
        /// address type.
        /// </summary>
        public PELVAVIOAddAccountPayload()
        {
            DefaultCountryCode = "";
            AddressType = PELVAVIOAddressTypes.Unknown;
        }

    }
}
