using PriraVik.BusinessObjects.UserProfile;

namespace PriraVik.Desktop.Shipping.Models
{
    /// <summary>
    /// The user-settable items of the Shipping module: each key the shipping screen reads through
    /// IProfileSettingsService, registered so a profile can hold a value for it. One Rate
    /// (Pkg-IsOneRateEnabled-20150910) is the rating module's item, which this screen reads too; a
    /// second item under its key would take the rating tab's stored row (rows are stored by key).
    /// </summary>
    public class ShippingProfileItems : ModuleProfileItemsBase
    {
        public ShippingProfileItems()
        {
            ModuleName = Models.ModuleName.Name;
            PopulateCollection();
        }

        private void PopulateCollection()
        {
            Behaviours[] User = new Behaviours[] { Behaviours.None, Behaviours.Admin };

            AddString("BatchProfile-22F3-4511-A779-07A51F4FB6E8", "Batch Profile", User);
            AddString("CLArgs-22F3-4511-A779-07A51F4FB6E8", "CLArgs", User);
            AddString("CLBcodeHeight-22F3-4511-A779-07A51F4FB6E8", "CLBcode Height", User);
            AddString("CLBcodeType-22F3-4511-A779-07A51F4FB6E8", "CLBcode Type", User);
            AddString("CLBcodeWidth-22F3-4511-A779-07A51F4FB6E8", "CLBcode Width", User);
            AddString("CLEndingX-22F3-4511-A779-07A51F4FB6E8", "CLEnding X", User);
            AddString("CLEndingY-EE43-4511-A779-07A51F4FB6E8", "CLEnding Y", User);
            AddString("CLGraphicLoc-22F3-4511-A779-07A51F4FB6E8", "CLGraphic Loc", User);
            AddBool("CLNonShipLblFlag-22F3-4511-A779-07A51F4FB6E8", "CLNon Ship Lbl Flag", User);
            AddString("CLPrtDPISetting-22F3-4511-A779-07A51F4FB6E8", "CLPrt DPISetting", User);
            AddString("CLRFIDEPCNum-22F3-4511-A779-07A51F4FB6E8", "CLRFIDEPCNum", User);
            AddString("CLRelativePosition-22F3-4511-A779-07A51F4FB6E8", "CLRelative Position", User);
            AddString("CLTextString-22F3-4511-A779-07A51F4FB6E8", "CLText String", User);
            AddString("CLThermalFontID-22F3-4511-A779-07A51F4FB6E8", "CLThermal Font ID", User);
            AddString("CLType-22F3-4511-A779-07A51F4FB6E8", "CLType", User);
            AddString("CLXPos-22F3-4511-A779-07A51F4FB6E8", "CLXPos", User);
            AddString("CLYPos-EE43-4511-A779-07A51F4FB6E8", "CLYPos", User);
            AddBool("CityStZip-3F4D1529C-8E64-7F8C", "City St Zip", User);
            AddString("CustRef-73E6-4B14-81B6-6A3B7", "Cust Ref", User);
            AddString("DIMUnt-511-A779-07A51F4", "DIMUnt", User);
            AddString("Dept-73E6-4B14-81B6-6A3B7", "Dept", User);
            AddBool("ETDUpCI-3F4D1529C-8E64-7F8C", "ETDUp CI", User);
            AddBool("ETDUpCOrg-3F4D1529C-8E64-7F8C", "ETDUp COrg", User);
            AddBool("ETDUpProInv-3F4D1529C-8E64-7F8C", "ETDUp Pro Inv", User);
            AddBool("EnableCustomLabels-22F3-4511-A779-07A51F4FB6E8", "Enable Custom Labels", User);
            AddBool("EnableScreenLocksTab-3F4D1529C-8E64-7F8C", "Enable Screen Locks Tab", User);
            AddBool("ExtKeyEnable-73E6-4B14-81B6-6A3B7", "Ext Key Enable", User);
            AddString("ExtKeyLinkText-73E6-4B14-81B6-6A3B7", "Ext Key Link Text", User);
            AddString("FIMSDec-22F3-4511-A779-07A51F4FB6E8", "FIMSDec", User);
            AddString("HazCon56C-22F3-4511-A779-07A51F4FB6E8", "Haz Con56C", User);
            AddBool("HazOP900-22F3-4511-A779-07A51F4FB6E8", "Haz OP900", User);
            AddString("HazPac56C-22F3-4511-A779-07A51F4FB6E8", "Haz Pac56C", User);
            AddString("HazSig56C-22F3-4511-A779-07A51F4FB6E8", "Haz Sig56C", User);
            AddString("HazTel56C-22F3-4511-A779-07A51F4FB6E8", "Haz Tel56C", User);
            AddBool("IPDMultiport-49A9C082-93E4-4533-99A7-29033B2134AC", "IPDMultiport", User);
            AddBool("IntlCerOrgD-E30-79B7C8F37CAD", "Intl Cer Org D", User);
            AddBool("IntlComInvD-A12-A7B4-500B02736B48", "Intl Com Inv D", User);
            AddBool("IntlComInvD-B98A-AD8C-4302-9B7F-753B6", "Intl Com Inv D", User);
            AddString("IntlDocCntyMnu-B98A-AD8C-4302-9B7F-753B6", "Intl Doc Cnty Mnu", User);
            AddString("IntlDocCom-RTY-4HG-1EF", "Intl Doc Com", User);
            AddString("IntlDocType-952DC-D609-43FE-821A", "Intl Doc Type", User);
            AddBool("IntlETD-79B-CAC6-4A5A-A54D-4342FA4D", "Intl ETD", User);
            AddString("IntlFTR-83CF7F-2D95-46E7-937C-951FB8", "Intl FTR", User);
            AddString("IntlFTRAES-5228E-1A91-4790-8417-8FEBD4F2", "Intl FTRAES", User);
            AddString("IntlLtrHeadPath-A779-07A51F4FB6E8", "Intl Ltr Head Path", User);
            AddBool("IntlProInvD-AC4F-79FD064D2129", "Intl Pro Inv D", User);
            AddString("IntlPurp-1844-4003-9522-4DE9FA8EBC5", "Intl Purp", User);
            AddBool("IntlShpDtlD-952DC-D609-43FE-821A", "Intl Shp Dtl D", User);
            AddString("IntlSigPath-4511-A779-07A51F4FB6E8", "Intl Sig Path", User);
            AddString("IntlTrmsSale-A746E-BC4E-41B8-B1DB-1E4B4A0D", "Intl Trms Sale", User);
            AddString("InvNo4-73E6-4B14-81B6-6A3B7", "Inv No4", User);
            AddBool("LTLTab-3F4D1529C-8E64-7F8C", "LTLTab", User);
            AddBool("LabelFilePrt-3F4D1529C-8E64-7F8C", "Label File Prt", User);
            AddBool("MailViewSvc-22F3-4511-A779-07A51F4FB6E8", "Mail View Svc", User);
            AddInt("NumCopiesCustomsDoc-3F4D1529C-8E64-7F8C", "Num Copies Customs Doc", User);
            AddString("PO-73E6-4B14-81B6-6A3B7", "PO", User);
            AddBool("PremiumSvc-22F3-4511-A779-07A51F4FB6E8", "Premium Svc", User);
            AddString("RMA-73E6-4B14-81B6-6A3B7", "RMA", User);
            AddBool("Search-22F3-4511-A779-07A51F4FB6E8", "Search", User);
            AddString("SelectedTab-22F3-4511-A779-07A51F4FB6E8", "Selected Tab", User);
            AddBool("SpSupported-M13TY-R1R-H15", "Sp Supported", User);
            AddString("ShipFKey-22F3-4511-A779-07A51F4FB6E8", "Ship Function Key", User);
            AddBool("StandardSvc-22F3-4511-A779-07A51F4FB6E8", "Standard Svc", User);
            AddString("WgtUnt-40F7-B348-62E7E9", "Wgt Unt", User);
        }
    }
}
