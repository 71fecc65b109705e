#pragma warning disable 1591

namespace PriraVik.Becaon.WebServices.UploadScan {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1586.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://xmlns.priravik.com/masterlist")]
    public partial class MasterList : object, System.ComponentModel.INotifyPropertyChanged {

    private string trackingitemformatcdField;

    private string airbillitemnumberField;

    private string airbilltypecodeField;

    private string baboindicatorField;

    private string batchquantityField;

    private string commentField;

    private string commitmentcodeField;

    private string deliveredaddressdescField;

    private string deliverydaycodeField;

    private string deliverylocationcodeField;

    private string deliveryroutenumberField;

    private string destlocationcodeField;

    private string destpostalcodeField;

    private string dispositioncodeField;

    private string employeenumberField;

    private string estimateddeliverytimeField;

    private MasterListSpecialhandlingcdgrp specialhandlingcdgrpField;

    private string holdatlocationpostalcodeField;

    private string housebillnumberField;

    private string masterairbillnumberField;

    private string masterairbilltimeField;

    private string masterairbilltypecodeField;

    private string outofdeliveryareaagentField;

    private string paymentamountField;

    private string pickuproutenumberField;

    private string ramplocationcodeField;

    private string reattempteddeliverytimeField;

    private string receivedbynameField;

    private string receivedfromroutenumberField;

    private string recipientaddressdescField;

    private string recipientcompanynameField;

    private string recipientnameField;

    private string shippernameField;

    private string stationetatimeField;

    private string trackbeginfunctiontimeField;

    private string trackdateField;

    private string trackendfunctiontimeField;

    private string trackexceptioncodeField;

    private string trackitemnumberField;

    private string tracklocationcodeField;

    private string trackscantimeField;

    private string tracktypeField;

    private string servicetypeField;

    private string ursacodeField;

    private string astralblscanflgField;

    private string astralblprntdflgField;

    private string deliverydateField;

    private string edrsigrecnbrField;

    private string edrlinenbrField;

    private string edrdeladdressField;

    private string releasenameornbrField;

    private string placepkgleftField;

    private string reasonrefusedField;

    private string condofpkgField;

    private string codchecknbrField;

    private string codchecktypeField;

    private string codcollectedamountField;

    private string codreturnabnbrField;

    private string paymenttypeField;

    private string futuredateField;

    private string begindelaytimeField;

    private string delayreasonField;

    private string commentsField;

    private string customeraccountnumberField;

    private string recipientaddladdressdescField;

    private string shipperaddladdressdescField;

    private string brokernameField;

    private string brokerphonenumberField;

    private string correctedaddressField;

    private string correctedcountrycodeField;

    private string correctedweightField;

    private string shipperreferencenotesField;

    private string dimweightField;

    private string exportcountrycodeField;

    private string numberofpackagesField;

    private string originlocationcodeField;

    private string intlrecipientphonenumberField;

    private string revrecipientphonenumberField;

    private string recipientcitynameField;

    private string recipientcountrycodeField;

    private string recipientphoneprefixField;

    private string recipientpostalcodeField;

    private string recipientreleaseflagField;

    private string recipientstatecodeField;

    private string shipdateField;

    private string shipperaccountnumberField;

    private string intlshipperaddressdescField;

    private string shipperaddressdescField;

    private string shippercitynameField;

    private string shippercompanynameField;

    private string shippercountrycodeField;

    private string intlshipperphonenumberField;

    private string revshipperphonenumberField;

    private string shipperphoneprefixField;

    private string shipperpostalcodeField;

    private string shipperstatecodeField;

    private string signeddeliverynoticeflagField;

    private string weightuomField;

    private string destcountrycodeField;

    private string cartageagentnumberField;

    private string cartageagentcompanynameField;

    private string cartageagentempnameField;

    private string shipmentdeclaredvalueField;

    private string tracksourcecdField;

    private string trackgmtpostdateField;

    private string trackgmtposttimeField;

    private string dspchnbrField;

    private USPSrevenuegrp uspsrevenuegroupField;

    private string chargeablecodeField;

    private string dropboxnbrField;

    private string hvwgtpieceqtyField;

    private string weightqtyField;

    private string hubpostdtField;

    private string hubsrttypcodeField;

    private string bsosurchargeflgField;

    private string courierroutenumericField;

    private string shipmentweightField;

    private string pkgweightField;

    private string shipperphonenumberField;

    private string recipientphonenumberField;

    private string expecteddeliverydateField;

    private string availablepoddateField;

    private string recipientaccountnumberField;

    private string airportidField;

    private string checkernbrField;

    private string flightnbrField;

    private string paymenttableField;

    private string payornameField;

    private string ordernumberField;

    private string mpstypeField;

    private MasterListMpstrackingitemnbrgrp mpstrackingitemnbrgrpField;

    private string commercialnoncommercialflagField;

    private string dangerousgoodsflagField;

    private string isocurrencytypeField;

    private string pkgdeclaredvalueField;

    private string complaintcreatedateField;

    private string complaintctrlseqField;

    private string complaintresolutioncodeField;

    private string comitadjdayqtyField;

    private string airlinecodeField;

    private string cagenbrField;

    private string containernbrField;

    private string cashpaymentamtField;

    private string checkpaymentamtField;

    private string checknbrField;

    private string creditcardpaymentamtField;

    private string creditcardtypcodeField;

    private string creditcardnbrField;

    private string creditcardexprdateField;

    private string correctedshipdateField;

    private string consnbrField;

    private string eccotypcodeField;

    private string complainttypeField;

    private string batchheadernumberField;

    private string missorttypecodeField;

    private string badstateField;

    private string badcntryField;

    private string badpostalcodeField;

    private string badursacodeField;

    private string badcitynmField;

    private string pkginternationalflagField;

    private string pkggblflagField;

    private string pkgmpschildflagField;

    private string pkgmpsmasterflagField;

    private string pkgcodflagField;

    private string pkgsuppliesflagField;

    private string pkgnonrevflagField;

    private string pkgfirstexpressflagField;

    private string pkgairbilltypeflagField;

    private string sequencenbrField;

    private string svccommitdateField;

    private string svccommittimeField;

    private string svcrendclassField;

    private string finaldeliveryclassField;

    private string poflocField;

    private string poffaildateField;

    private string poftimeField;

    private string pofempnbrField;

    private string pofcauseField;

    private string pofcategorycodeField;

    private string famissortdelaydateField;

    private string famissortdelaytimeqtyField;

    private string deliverytimeField;

    private string lastfiveorgcdField;

    private string pkgchkdflagField;

    private string nextsortlocField;

    private string conveyanceroutenumberField;

    private string interrampField;

    private string astrayflagField;

    private string doccontrolnumberField;

    private string intcurrencycodeField;

    private string intpaymentamountField;

    private string intcodamountField;

    private string intdutytaxamountField;

    private string consolidationflagField;

    private string invalidempcdField;

    private string invalidloccdField;

    private string invaliddttmcdField;

    private string invalidrampcdField;

    private MasterListChargeablecodes chargeablecodesField;

    private string ambrtypecodeField;

    private string sourceidField;

    private string prodtestindField;

    private string dutyfreightflagField;

    private string addlstoragedaysField;

    private string rexdeliveryField;

    private string pkgdimvolumeField;

    private string pkglengthField;

    private string pkgwidthField;

    private string pkgheightField;

    private string actualstarttimeField;

    private string airbillentrytypeField;

    private string trackingitemformcdField;

    private string airbilltimeField;

    private string airbillreferencenumberField;

    private MasterListAssoctrackingnumbermd assoctrackingnumbermdField;

    private string closetimeField;

    private string codcountField;

    private string codmessagenumberField;

    private string codreturnabentrytypeField;

    private string codreturnabtypecdField;

    private string cosmosdspchnbrField;

    private string conscontainertypecdField;

    private string conscategoryField;

    private string couponamtField;

    private string couriercashamtField;

    private string couriercheckamtField;

    private string couriercouponamtField;

    private string custacctnbrentrytypeField;

    private string dayoffflagField;

    private string conscreatedateField;

    private string conscreatetimeField;

    private string dropboxcardexprdateField;

    private string dropboxcardnbrField;

    private string dropboxcardpaymentamtField;

    private string destinationcitynameField;

    private string destinationstatecodeField;

    private string dimvolumeField;

    private string dropboxentrytypeField;

    private string edrsigrecentrytypeField;

    private string employeeactioncodeField;

    private string employeebasebusidField;

    private string employeebaseloccdField;

    private string employeebasemgrcdField;

    private string employeebasepositiontypeField;

    private string employeebasestatuscdField;

    private string employeecurrentloccdField;

    private string employeecurrentmgrcdField;

    private string employeecurrentstatuscdField;

    private string employeefirstnameField;

    private string employeelastchgdateField;

    private string employeelastchgtimeField;

    private string employeelastnameField;

    private string employeemiddleinitField;

    private string employeepermorgcodeField;

    private string endworktimeField;

    private string envelopenbrField;

    private string famistimeField;

    private string fourdayworkweekflagField;

    private string interlinecodeField;

    private string latepackagesField;

    private string latestopsField;

    private string locationnbrField;

    private string managernbrField;

    private string masterairbillentrytypeField;

    private string masterformcodeField;

    private string masterformatcodeField;

    private string masterreferencenumberField;

    private string minisortflagField;

    private string miscellaneousnbrField;

    private string numberofchecksField;

    private string receivedbychangeField;

    private string routepkgslaterflagField;

    private string otherpostalcodeField;

    private string paidhoursField;

    private string pkgsoutfordeliveryField;

    private string pkgspickedupField;

    private string pkgsroutedflagField;

    private string pickupstoptypeField;

    private string qualmarkField;

    private string readytimeField;

    private string reasoncodeField;

    private string schedstarttimeField;

    private string shipmentcostamtField;

    private string tracktransmitcodeField;

    private string workcodeField;

    private string vehiclenbrField;

    private string zipcitymismatchcodeField;

    private string releaseattachedflagField;

    private string shipperreleaseflagField;

    private string eventtimezoneField;

    private string scanninglocidField;

    private string dcaprequestinglocidField;

    private string postdateField;

    private string posttimeField;

    private string priordayflagField;

    private string timezonechangecodeField;

    private string batchimgloccodeField;

    private string codqtyField;

    private string arrivaltimeField;

    private string codreturnabformcdField;

    private string odaagentField;

    private string operationalscanflagField;

    private string packagereleaseflagField;

    private string vansscanningempnbrField;

    private string trackbeginfunctiondateField;

    private string trackendfunctiondateField;

    private string vendorairbillField;

    private string vendorcodeField;

    private string destapplicationidField;

    private string flightdateField;

    private string flightoriginField;

    private string flightdestField;

    private string actualdepdtField;

    private string actualdeptmField;

    private string customerinvoicenumberField;

    private string oldtypeservicecdField;

    private string extralaborhoursField;

    private string ftbdcfszipcodeField;

    private string destpostaltypecodeField;

    private string destdaylightsavingsflagField;

    private string desttimezoneField;

    private string commodityField;

    private string docnondocflagField;

    private string brokerpostalcodeField;

    private string brokercitynameField;

    private string brokerstatecodeField;

    private string brokerlocationcodeField;

    private string brokercountrycodeField;

    private string serviceareaField;

    private string numericservicecdField;

    private string originpostalcodeField;

    private string origincountrycodeField;

    private string dropofflocflagField;

    private string customscurrencycodeField;

    private string customsvalueField;

    private string postprogramField;

    private string segmentsourcecdField;

    private string missortemployeenbrField;

    private string missortscandtField;

    private string missortscanloccdField;

    private string missortcausecdField;

    private string missortinvalidcdField;

    private string missortorgcdField;

    private string missortlocationcdField;

    private string missortasgnrulenbrField;

    private string tdereasoncdField;

    private string tdepkgdelaytmqtyField;

    private string displaydataflagField;

    private string mstrdestinationlocationcodeField;

    private string harmonizedcddescField;

    private string thirdpartyaccountnumberField;

    private string fodeliveryaddressField;

    private string processingstateField;

    private string flexmessblockField;

    private string adminloccodeField;

    private string commentcodeField;

    private string astralabeldataField;

    private string validduplicateflagField;

    private string rejectqueueerrorreasonField;

    private string batchformcodeField;

    private RoutingEnhancement packagerouteenhancementField;

    private ShipmentProfile shipmentprofileField;

    private string trackingitemuniqueidField;

    private string mastertrackingitemuniqueidField;

    private string acceptancedatetimeField;

    private string deliverydatetimeField;

    private string lastknownlocationcdField;

    private string packagingtypeField;

    private string shipmentdetailcontrollerField;

    private string chronosroutingkeyField;

    private string ceridField;

    private string dmhpkgcreatetmstpField;

    private string pofclassField;

    private string pofprevscanloccodeField;

    private string pofnextscanloccodeField;

    private string pofstepcodeField;

    private string pofstepcodegroupField;

    private string pofstepcodesectionField;

    private string pofstepcoderuleField;

    private string pofnfdgroupField;

    private string pofnfdsectionField;

    private string sharedcategorycodeField;

    private string sharedcausecodeField;

    private string sharedprevscanloccodeField;

    private string sharedloccodeField;

    private string sharednextscanloccodeField;

    private string sharedemployeenumberField;

    private string sharedstepcodeField;

    private string sharedgroupField;

    private string sharedsectionField;

    private string sharedruleField;

    private string sharedfaildateField;

    private string cagereasoncodeField;

    private string sortdelayloccodeField;

    private string pofshipdateField;

    private string poftimestampField;

    private string finaldispositiontimestampField;

    private string firstattempttimestampField;

    private string locdatecombosField;

    private string prevlocdatecombosField;

    private string prevoriginlocationField;

    private string prevdestinationlocationField;

    private string prevshipdateField;

    private string prevcommitmentField;

    private string prevproducttypeField;

    private string prevpofclassField;

    private string prevcategoryField;

    private string prevcauseField;

    private string sharedprevcategoryField;

    private string sharedprevcauseField;

    private string prevlocationField;

    private string prevdateField;

    private string sharedprevlocationField;

    private string sharedprevdateField;

    private string prevspecialhandling1Field;

    private string prevspecialhandling2Field;

    private string prevspecialhandling3Field;

    private string prevspecialhandling4Field;

    private string poforiginlocationField;

    private string pofdestinationlocationField;

    private string pofintlproductField;

    private string siptimestampField;

    private string vantimestampField;

    private string damagedrtsflagField;

    private string suppliesflagField;

    private string dimensionuomField;

    private string firstpossessionflagField;

    private POFEnhancement packagepofenhancementField;

    private string esegenerationtimestampField;

    private string gnslexclusionflagField;

    private string ftbdflagField;

    private string ftbdltlflagField;

    private MovementEnhancement packagemovementenhancementField;

    private ContractEnhancement packagecontractenhancementField;

    private NOIEnhancement packagenoienhancementField;

    private string shippernationalacctnumberField;

    private string recipientnationalacctnumberField;

    private string billtonationalacctnumberField;

    private string packagerecordcreateflagField;

    private string shipmentpkgnumberField;

    private string shipmentpkgcountField;

    private string trucktypeField;

    private string cashonlycustomerField;

    private string paymentmethodcodeField;

    private string billtoaccountnumberField;

    private string eventsystemnameField;

    private string gsaaccountflagField;

    private string originadminloccodeField;

    private string destadminloccodeField;

    private string eventcreationtimestampField;

    private string deviceidField;

    private string astraprinteridField;

    private string turnovertoflagField;

    private NEDEnhancement packagenedenhancementField;

    private string paymentpayorcodeField;

    private string addresscorrectionflagField;

    private REVEnhancement packagerevenueenhancementField;

    private string shipperdepartmentField;

    private string recipientdepartmentField;

    private string devicetypeField;

    private string shiptimeField;

    private string alcoholflagField;

    private string nedtypeField;

    private string lecdatatypecdField;

    private MasterListCustcontactmd custcontactmdField;

    private string haladdressField;

    private string halcitynameField;

    private string halstatecodeField;

    private string halpostalcodeField;

    private string dryiceweightField;

    private string dryiceweightuomField;

    private ReAssignEnhancement packagereassignenhancementField;

    private MasterListAwbcommoditylineitemmd awbcommoditylineitemmdField;

    private string pofempnbrorgcodeField;

    private string brokeridnumberField;

    private string countryofultimatedestinationField;

    private string brokeraccountnumberField;

    private string brokercompanynameField;

    private string brokeraddressdescField;

    private string brokeraddladdressdescField;

    private MasterListCommoditylineitemmd commoditylineitemmdField;

    private string origincitynameField;

    private string originstatecodeField;

    private string softwareversionField;

    private string baseservicecdField;

    private string eventsequencenbrField;

    private string dangergoodsreportableqtyflagField;

    private string merchantidField;

    private string contentreferenceline1Field;

    private string contentreferenceline2Field;

    private string contractdeleteflagField;

    private string codaddfrtflagField;

    private string dangergoodsclassField;

    private string dangergoodssubsidiaryriskField;

    private string dangergoodsunnumberField;

    private string dangergoodspackinggroupField;

    private string dangergoodspropershippingnameField;

    private string dangergoodstechnicalnameField;

    private string dangergoodsnumberpackagesField;

    private string dangergoodsnetqtygrossmassField;

    private string dangergoodsemergencyresponsephoneField;

    private string dangergoodscargoaircraftonlyflagField;

    private string merchantorderidField;

    private string dangergoodsradioactivelabeltypeField;

    private string dangergoodstransportindexField;

    private string billtocountrycodeField;

    private string importeraccountnumberField;

    private string importernameField;

    private string importercompanynameField;

    private string importeraddressdescField;

    private string addlimporteraddressdescField;

    private string importercitynameField;

    private string importerstatecodeField;

    private string importerpostalcodeField;

    private string importercountrycodeField;

    private string importerphonenumberField;

    private string importeridField;

    private string purposeofshipmentField;

    private string totalcilinenumbersField;

    private string shipperirseinnumberField;

    private string recipientirseinnumberField;

    private string ftsrnumberField;

    private MasterListChargeablecodesmd chargeablecodesmdField;

    private string supplyordernumberField;

    private string supplycommitdateField;

    private string currentloccitynameField;

    private string prevfinaldispositiontimestampField;

    private string currentloccountrycodeField;

    private string currentloctypeField;

    private string termsofsaleField;

    private string purchaseordernumberField;

    private string packingslipnumberField;

    private string insurancechargeamountField;

    private string freightchargeamountField;

    private string paymenttermsField;

    private string totalshipmentvalueField;

    private string exporteraccountnumberField;

    private string exporternameField;

    private string exportercompanynameField;

    private string exporteraddressdescField;

    private string addlexporteraddressdescField;

    private string exportercitynameField;

    private string exporterstatecodeField;

    private string exporterpostalcodeField;

    private string exportercountrycodeField;

    private string exporterphonenumberField;

    private string exporteridField;

    private string recipientshipviewidField;

    private string shippershipviewidField;

    private string statmenucdField;

    private string dutytaxpayoraccountnumberField;

    private string recipientaddressqtyField;

    private string contractcommitdateField;

    private string packagepossessionindicatorField;

    private string rextypecodeField;

    private MasterListCustomerreceivinginfogroup customerreceivinginfogroupField;

    private string codoriginaltrackitemnumberField;

    private string codoriginaltrackitemformcdField;

    private string dutytaxpayorcodeField;

    private string dangergoodsauthorizationField;

    private string dangergoodsradionuclideField;

    private string dangergoodsformField;

    private string dangergoodschemicalformulaField;

    private Dangerousgoodsgrp dangerousgoodsmdField;

    private string goodsclassificationcodeField;

    private string ipddocumenttrackingnbrField;

    private string ipddocumenttrackingnbrformidField;

    private string declaredvaluecurrencycodeField;

    private string shipmentpieceqtyField;

    private string rateweightuomField;

    private string dimweightuomField;

    private string pofscanproducttypeField;

    private string merchantnameField;

    private string merchantphoneField;

    private string emergepkgcountField;

    private string packagepieceqtyField;

    private Errorcodesgrp errorflagcodesmdField;

    private Timestampsgrp eventtimestampmdField;

    private string packageservicererouterequestField;

    private string seprejectcodeField;

    private string returntrackitemnumberField;

    private string returnpackageauthorizationnameField;

    private string codrequestedamountField;

    private string sharedemployeenumberorgcodeField;

    private string packagestateindicatorField;

    private string transportationchargepayorcodeField;

    private string eccocommentcodeField;

    private string conscreatelocidField;

    private string conscreateemployeenbrField;

    private string consbuiltatlocationflagField;

    private string complaintqueuetypecdField;

    private string msrtastralabeltrackingnbrField;

    private string msrtastralabelformcdField;

    private string msrtastradestcountrycdField;

    private string msrtastradestpostalcdField;

    private string msrtawbdestcitycdField;

    private string msrtawbdestcitynameField;

    private string msrtawbdestpostalcdField;

    private string msrtawbdeststatecdField;

    private string msrtawbdestcountrycdField;

    private string msrtcorrectdestpostalcdField;

    private string msrtcorrectdeststatecdField;

    private string msrtcorrectdestcitycdField;

    private string msrtcorrectmanualursacdField;

    private string msrtcorrectconsdestlocidField;

    private string consdestinationlocidField;

    private string origindisastercodeField;

    private string destdisastercodeField;

    private string pofdelaycodeusedField;

    private string finaldispositionstatuscodeField;

    private MasterListCustomerlineitemmd customerlineitemmdField;

    private string carrieroidField;

    private string codrequestedamtcurrencycodeField;

    private string codcollectedamtcurrencycodeField;

    private string carriercompanycodeField;

    private string revenueactivitycyclenumberField;

    private string revenuestagecodeField;

    private string documentfolderidField;

    private MasterListDocumentdetailgroup documentdetailgroupField;

    private DocumentEnhancement packagedocumentenhancementField;

    private string customerweightuomcodeField;

    private string paperworkpulledflagField;

    private string shippernationalacctnumbersubgrpField;

    private string recipientnationalacctnumbersubgrpField;

    private string billtonationalacctnumbersubgrpField;

    private string eventcompanynameField;

    private string dryicenumberpackagesField;

    private string adjusteddateforiibreportingField;

    private string packageweightField;

    private string dimensionalweightField;

    private MasterListSepnedfunctioncodearray sepnedfunctioncodearrayField;

    private string documentsourcecdField;

    private string consuldnumberField;

    private string astralabeldatasanstracknbrField;

    private string svccommittimestampField;

    private string customerexpecteddeliverydateField;

    private string emergeshipmentbrokenField;

    private string documentformcdField;

    private string servicetypedescriptionField;

    private MasterListSpecialhandlingcddescrgrp specialhandlingcddescrgrpField;

    private string deliverylocationcodedescriptionField;

    private string paymenttypedescriptionField;

    private string scantypedescriptionField;

    private string statscancodedescriptionField;

    private string rexscancodedescriptionField;

    private string misscancodedescriptionField;

    private string trackcityzipcodeField;

    private string trackstatecodeField;

    private string trackcountrycodeField;

    private string servicedelaytypecdField;

    private string servicedelaycityField;

    private string servicedelaycountryField;

    private string servicedelaydateField;

    private string servicedelaylengthField;

    private string cvt28xstatemanagementblobField;

    private string cos2approvedcommitflagField;

    private COS2commitparmsgrp cos2commitparmsmdField;

    private string c2001arbitraryassignmentflagField;

    private string correctedshipmentweightField;

    private string correctedpackageweightField;

    private string correctedshipmentweightuomField;

    private string correctedpackageweightuomField;

    private string dryiceshipmentweightField;

    private string dryicepackageweightField;

    private string dryicepackageweightuomField;

    private string packageweightuomField;

    private string dangergoodsnetqtygrossmassuomField;

    private string sepgmtposttimestampField;

    private string servicedelaylocationcodeField;

    private string servicedelaytypeField;

    private string servicedelaylevelcdField;

    private string servicedelaymovementtypecdField;

    private string nonshipperblockvisibilityflagField;

    private LPAREnhancement packagelparenhancementField;

    private string uspsthreecharpostalField;

    private string uspsmailclassField;

    private string uspsrouteindexField;

    private string uspsdayofmonthField;

    private string uspsuniqueidField;

    private string containerusagecdField;

    private USPSwindowdefgrp uspswindowdefinitionmdField;

    private string uspsdestairportmailcenterField;

    private MasterListTestgroupmd testgroupmdField;

    private MasterListUldpositiondetailmd uldpositiondetailmdField;

    private string eventagencyidField;

    private string currentpossessioncarrierField;

    private string currentpossessionagencyidField;

    private string shipmentlabelagencyidField;

    private string shipmentlabelcompanyField;

    private Derivedtracklocinfogrp derivedtracklocinfogroupField;

    private string totalgroundpiecesField;

    private string scheduledpickupcompanyField;

    private string scheduledpickupagencyidField;

    private string rdlminuteqtyField;

    private string doortagidField;

    private MasterListAlternateemergedestinationlocations alternateemergedestinationlocationsField;

    private string revenueuploadindicatorField;

    private string documentobsoleteflagField;

    private MasterListSpecialhandlingcodearray specialhandlingcodearrayField;

    private MasterListRejectqueueerrorcodemd rejectqueueerrorcodemdField;

    private string enhancementdeletionflagField;

    private string reassignflagField;

    private string bookingidField;

    private string damageacceptflagField;

    private string damageconcealedflagField;

    private string damagedqtyField;

    private string deliveryqtyField;

    private string skidintactflagField;

    private MasterListShipmentinfogroup shipmentinfogroupField;

    private string quantityobservedflagField;

    private string deliveryvarianceqtyField;

    private TrackingSummaryEnhancement packagetrackingsummaryenhancementField;

    private PossessionEnhancement packagepossessionenhancementField;

    private string shipmentweightuomField;

    private string codprealertnbrField;

    private string codstatusField;

    private string requestoraccountnumberField;

    private string keyeridField;

    private ServiceDelayFieldsGrp servicedelayfieldsgrpField;

    private string staginglocationField;

    private string revenuedatasourceField;

    private string requestorreferencenotesField;

    private string customerreferenceidField;

    private string exportorigincodeField;

    private string documentfoldersystemField;

    private MasterListDocumentfoldergroup documentfoldergroupField;

    private MasterListDocumenttypegroup documenttypegroupField;

    private MasterListDocumentuniquegroup documentuniquegroupField;

    private string labeltypecodeField;

    private string printertypecodeField;

    private string recipientaddresscheckedcodeField;

    private string commonlabelbarcodedataField;

    private string shpmtdecvalcurrcdField;

    private string codrtrnabnbrField;

    private string firstunsucsdelatmpttmstpField;

    private string selfinvcdField;

    private string postagepdamtField;

    private string postagepdamtcurrencycdField;

    private string postageinspdamtField;

    private string postageinspdcurrencycdField;

    private MasterListRouteleggroup routeleggroupField;

    private string destpstlcdField;

    private string shipmentaccptcircumstancecdField;

    private string validatedroutelegsequencenbrField;

    private string onrouteflgField;

    private string routelegsequencenbrField;

    private string gnslservicecdField;

    private string prevalphaservicetypeField;

    private string rejquelastfiveorgcdField;

    private string alphaservicetypeField;

    private string rejqueconscreateemployeenbrField;

    private string rejqueconsdestinationlocidField;

    private string rejqueconscreatelocidField;

    private string rejqueconscreatedateField;

    private string commercialfoodshipmentflagField;

    private string customsshipmentpackagingtypecdField;

    private string operationalpickupstoptypeField;

    private string priornoticenbrField;

    private MasterListShprrefnotesgroup shprrefnotesgroupField;

    private MasterListMsgtraceauditgroup msgtraceauditgroupField;

    private string intlmailitem1nbrField;

    private string intlmailitem2nbrField;

    private string intlmailunitnbrField;

    private string pstlvldtnimprintergrpField;

    private string addresstotalField;

    private string counterrateflagField;

    private string idfmasterchildindicatorField;

    private string mbwratedweightField;

    private string minchargecdField;

    private string payorexchangerateField;

    private string returntoshippertrackingnbrField;

    private string dispatchlocationcodeField;

    private string famisreportinglocationcodeField;

    private string grndpackagebarcodeField;

    private string readytimecodeField;

    private string mbgexclusionreasoncodeField;

    private string recipientaddressvldndescField;

    private string pickupaddressvldndescField;

    private string splitnbrField;

    private SQIgrp sqigroupField;

    private string locationsubtypecdField;

    private MasterListCommittracegroup committracegroupField;

    private LPAReSQIgrp lparexpresssqigrpField;

    private string dropaccesstypecdField;

    private string dropchannelcdField;

    private string droplocationcdField;

    private string usdomintlintracntrycodeField;

    private MasterListCommitadjustmentgroup commitadjustmentgroupField;

    private string groupreftypecdField;

    private string daylightsavingstimeflgField;

    private string famisflgField;

    private Mainframeeditgrp mainframeeditgroupField;

    private string regularpickupuniqueidField;

    private string overflowflgField;

    private string districtlocationcodeField;

    private string regionlocationcodeField;

    private string pickuptypecdField;

    private string eventtypecdField;

    private string fklftscaleserialcdField;

    private string operationalscancountField;

    private string prevsvccommitdateField;

    private string prevsvccommittimeField;

    private Oldservicepackaginggrp oldservicepackaginggroupField;

    private MasterListTrackitembarcodegroup trackitembarcodegroupField;

    private string barcodedescField;

    private string barcodestatecdField;

    private string barcodesymbologycdField;

    private string thisisatestdescField;

    private string msgpositiondescField;

    private string msghashdescField;

    private string courreroutedestlocationcodeField;

    private MasterListEventinfogroup eventinfogroupField;

    private Dispatchheadergrp dispatchheadergroupField;

    private string powerstationpupflagField;

    private string ursaversionnbrField;

    private string romversionnbrField;

    private string eventdescField;

    private string comitdaysqtyField;

    private string deliveryspanminuteqtyField;

    private string maxdeliveryspanminuteqtyField;

    private string pieceeligcodeField;

    private string piecefailureflagField;

    private string piecespanminuteqtyField;

    private string shipmenteligflagField;

    private string dimvolumeuomField;

    private string shipmentfailureflagField;

    private string totalspanminuteqtyField;

    private string associationtypecodeField;

    private MasterListBusinessentitygrpmd businessentitygrpmdField;

    private string rexoldpackagingtypeField;

    private string rexoldbaseservicecdField;

    private string copiedlabelflagField;

    private MasterListShipmentdeliverygroup shipmentdeliverygroupField;

    private MasterListArrivalscangroup arrivalscangroupField;

    private string freighthandlingunitqtyField;

    private string codpayabledescField;

    private string msgversionnbrField;

    private string pieceverificationqtyField;

    private string recipienttaxidnbrField;

    private string shipmentinsurancecoveragecodeField;

    private string shippertaxidnbrField;

    private string paymentamountcurrencycodeField;

    private string estimatedinzulutimestampField;

    private string estimatedoutzulutimestampField;

    private string commiterrordescField;

    private string lparpofvanemployeenbrField;

    private string arrivalscancountField;

    private Commitsentgrp commitsentgroupField;

    private string cos2eventimsreturncorpbaseservicecdField;

    private string cos2eventimsreturnpackagingtypecdField;

    private string estavailfordelvdtField;

    private string spssflagField;

    private string usestandardratesflgField;

    private string imsreturncorpbaseservicecdField;

    private string imsreturnpackagingtypecdField;

    private string imsreturnorigincountrycodeField;

    private string imsreturnoriginlocationcodeField;

    private string imsreturnshipdateField;

    private string imsreturncommodityField;

    private string imsreturndestcitynameField;

    private string imsreturndestcountrycodeField;

    private string imsreturndestpostalcodeField;

    private string imsreturndestserviceareaField;

    private string imsreturndeststatecodeField;

    private string imsreturndocnondocflagField;

    private string imsreturnorigincitynameField;

    private string imsreturnoriginstatecodeField;

    private string imsreturnspecialhandlingcdgrpField;

    private string interlineflgField;

    private string manifestcountField;

    private string mechanicaldelayshipmentflgField;

    private string paacountField;

    private string pickupcountField;

    private string podrjqerrorflgField;

    private string pux16paymentamtField;

    private string rexcountField;

    private string imsreturnoriginpostalcodeField;

    private string redirecttohalflagField;

    private string imsreturnbrokercitynameField;

    private string imsreturnbrokercountrycodeField;

    private string imsreturnbrokerlocationcodeField;

    private string imsreturnbrokerpostalcodeField;

    private string imsreturnbrokerstatecodeField;

    private string imsreturndestlocationcodeField;

    private string tdecountField;

    private string consbuildupdateField;

    private string consbuilduplocField;

    private string consnestinglevelField;

    private string consstatusdescField;

    private string haladdressline2Field;

    private string haladdressline3Field;

    private string halcompanynameField;

    private string halcontactField;

    private string halcountrycdField;

    private string hallocidField;

    private string hallocationtypeField;

    private string halphonenbrField;

    private MasterListConsscangroup consscangroupField;

    private string reattempttmstpField;

    private string conshierarchyuniqueidField;

    private CONSEnhancement consenhancementField;

    private MasterListCustomernotificationtypecdarray customernotificationtypecdarrayField;

    private string conscreatetmstpField;

    private MasterListReturnreasongroup returnreasongroupField;

    private string dangergoodsemergencycontactnameField;

    private string returntypecdField;

    private string routelegconveyanceidField;

    private string routelegarrivallocationField;

    private string gelpackqtyField;

    private string temperaturemaxField;

    private string temperatureminField;

    private string temperatureuomField;

    private string radarmasterdestinationlocationField;

    private string radarmasterscanninglocationField;

    private string nakreasoncodeField;

    private string naksourcescantypeField;

    private string odaagentphonenbrField;

    private string pcfingerprintField;

    private string secureauth3ddescField;

    private string settlementtimingflgField;

    private MasterListLabelscangroup labelscangroupField;

    private MasterListCommitreceivedgroup commitreceivedgroupField;

    private MasterListPickupgroup pickupgroupField;

    private MasterListMetergroup metergroupField;

    private MasterListDeliveryplangroup deliveryplangroupField;

    private MasterListConsdetailtracegroup consdetailtracegroupField;

    private MasterListShipmentlabelcontentgroup shipmentlabelcontentgroupField;

    private MasterListBrokeraddressgroup brokeraddressgroupField;

    private string brokeraddresslinenbrField;

    private string brokeraddresslinedescField;

    private string codremitrecipientnameField;

    private MasterListCodremitrecipientaddressgroup codremitrecipientaddressgroupField;

    private string codremitrecipientaddresslinenbrField;

    private string codremitrecipientaddresslinedescField;

    private string codremitrecipientcitynameField;

    private string codremitrecipientstatecodeField;

    private string codremitrecipientpostalcodeField;

    private string codremitrecipientcountrycodeField;

    private string codremitrecipientphonenbrField;

    private MasterListBilltoaddressgroup billtoaddressgroupField;

    private string billtoaddresslinenbrField;

    private string billtoaddresslinedescField;

    private string billtocitynameField;

    private string billtocompanynameField;

    private string billtoemailaddressField;

    private string billtofaxnumberField;

    private string billtonameField;

    private string billtopagernumberField;

    private string billtophoneextnumberField;

    private string billtophonenumberField;

    private string billtopostalcodeField;

    private string billtostatecodeField;

    private MasterListRecipientaddressgroup recipientaddressgroupField;

    private string recipientaddresslinenbrField;

    private string recipientaddresslinedescField;

    private string recipientemailaddressField;

    private string recipientfaxnumberField;

    private string recipientpagernumberField;

    private string recipientphoneextnbrField;

    private MasterListShipperaddressgroup shipperaddressgroupField;

    private string shipperaddresslinenbrField;

    private string shipperaddresslinedescField;

    private string shipperemailaddressField;

    private string shipperfaxnbrField;

    private string shipperpagernbrField;

    private string shipperphoneextnbrField;

    private MasterListFreightshipmentdescriptiongroup freightshipmentdescriptiongroupField;

    private string freightclasscodeField;

    private string handlingunitsqtyField;

    private string packagingcodeField;

    private string numberofpiecesField;

    private string nmfccodeField;

    private string hazardousmaterialscodeField;

    private string bolnumberField;

    private string contentdescriptionField;

    private string volumeqtyField;

    private string volumeuomField;

    private string deliveryenddateField;

    private string deliverystartdateField;

    private string deliveryendtimeField;

    private string deliverystarttimeField;

    private string delivertypecodeField;

    private string specialinstructionsdescField;

    private string liabilitycoverageamountField;

    private string liabilitycoverageuomField;

    private string liabilitycoveragecurrencycodeField;

    private string liabilitycoveragetypecodeField;

    private string paymentcollectiontermscodeField;

    private MasterListSpecialhandlingservicespayergroup specialhandlingservicespayergroupField;

    private string specialhandlingservicescodeField;

    private string specialhandlingservicespayercodeField;

    private string shipmentdeclaredvalueunitdescField;

    private string codremitpaymentcodeField;

    private string brokercoveragetypecdField;

    private MasterListBrokerdetailgroup brokerdetailgroupField;

    private MasterListBinarygroup binarygroupField;
    }
}
