/*
 * Answers shipping-availability questions for an AvailabilityRequest: which services, packaging,
 * payment, special services, units and COD collection types to offer. Most public methods first
 * call ValidateAndCorrectOrigin, which checks the origin and destination country codes and
 * rewrites a US address with state PR into country PR on the request itself, so later code sees
 * Puerto Rico as its own country. Rule data is read from XML files in the folder chosen by
 * GetFolder and loaded with XmlSerializer. File names are built from the constants below plus
 * either the destination country code or the service type's member name. Services are filtered in
 * stages: origin constraints, the blocked-services file, then AllServicesBut and RemoveItems for
 * each sub-service offering. When a packaging, payment or special-service rule file is absent or
 * unreadable, those methods return a fixed fallback list instead.
 */
using PriraVik.BusinessObjects.Shipping;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;

#pragma warning disable 0169, 0116, 0114

namespace PriraVik.Shipping.ServiceAvailability.Services
{
    /// <summary>
    /// Holds no per-request state: every method works only from its AvailabilityRequest and the
    /// rule files, so one instance can serve repeated calls, as long as callers accept that their
    /// request objects are changed by the PR rewrite.
    /// </summary>
    public class AvailableService : IAvailableService
    {
        /// <summary>
        /// Stores the injected services. LogError checks the logger for null, so a null logger only
        /// silences error logging and does not fail the calls.
        /// </summary>
        public AvailableService(
            IEventAggregator eventAggregator,
            IUnityContainer container,
            ILogger logger)
        {
            _Container = container;
            _EventAggregator = eventAggregator;
            _Logger = logger;
        }

        #region privatemembers

        IUnityContainer _Container;
        ILogger _Logger;
        IEventAggregator _EventAggregator;

        #endregion

        #region privatefunctions

        /// <summary>
        /// Returns false and logs the message when the origin, the origin country code, the
        /// destination or the destination country code is null or empty. The checks run in that
        /// order, so only the first problem found is logged. On success it rewrites either end that
        /// is US with state PR into country PR with an empty state, changing the caller's request.
        /// Example: Destination {CountryCode "US", StateCode "PR"} becomes {"PR", ""}. The
        /// comparisons are exact and case-sensitive, so "us"/"pr" is left unchanged.
        /// </summary>
        bool ValidateAndCorrectOrigin(AvailabilityRequest request)
        {
            try
            {
                if (request.Origin == null)
                {
                    throw new Exception("Origin is NULL");
                }

                // The null test is already covered by IsNullOrEmpty; a code of only spaces passes
                // this check.
                if (request.Origin.CountryCode == null
                    || string.IsNullOrEmpty(request.Origin.CountryCode))
                {
                    throw new Exception("Origin Country Code is NULL");
                }

                if (request.Destination == null)
                {
                    throw new Exception("Destination is NULL");
                }

                if (request.Destination.CountryCode == null
                    || string.IsNullOrEmpty(request.Destination.CountryCode))
                {
                    throw new Exception("Destination Country Code is NULL");
                }

                // Destination and origin are rewritten independently, so a US/PR to US/PR request
                // ends up as PR to PR.
                if (request.Destination.CountryCode == "US"
                    && request.Destination.StateCode == "PR")
                {
                    request.Destination.CountryCode = "PR";
                    request.Destination.StateCode = "";
                }

                if (request.Origin.CountryCode == "US"
                    && request.Origin.StateCode == "PR")
                {
                    request.Origin.CountryCode = "PR";
                    request.Origin.StateCode = "";
                }

                return true;
            }
            catch (Exception err)
            {
                // Every failure above is raised as an exception only to reach this single log
                // call; nothing is rethrown, and the caller sees only the false result.
                LogError(err.Message);
            }
            return false;
        }

        /// <summary>
        /// Writes an error entry under the "Service Availability" category with high priority and
        /// Error severity. Nothing is written when the logger is missing or reports logging as
        /// disabled.
        /// </summary>
        void LogError(string s)
        {
            if (_Logger != null)
            {
                if (_Logger.LoggingEnabled())
                {
                    _Logger.Log(s, "Service Availability", Priority.High, 56, TraceEventType.Error);
                }
            }
        }

        #endregion

        #region ISHIPService Members

        /// <summary>
        /// Constant - ServiceFileEnding
        /// </summary>
        public const string ServiceFileEnding = "_ServiceRule.XML";

        /// <summary>
        /// Constant - SpecialServiceFileEnding
        /// </summary>
        public const string SpecialFileEnding = "SrvSpecialServices_";

        /// <summary>
        /// Constant - PaymentFileEnding
        /// </summary>
        public const string PaymentFileEnding = "SrvPaymentTypes_";

        /// <summary>
        /// Constant - PackageFileEnding
        /// </summary>
        public const string PackageFileEnd = "PkgRule_";

        /// <summary>
        /// Constant - BlockedSpecialServices
        /// </summary>
        public const string BlockedSpecialServices = "BlockedSpecialServices.XML";

        /// <summary>
        /// Constant - BlockedServices
        /// </summary>
        public const string BlockedServices = "BlockedServices.XML";

        /// <summary>
        /// Wrapper method for Is Document Allowed
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public bool GetDocumentAllowed(AvailabilityRequest request)
        {
            // Called for the PR rewrite; the return value is not used, which is why the lines
            // below check for null themselves.
            ValidateAndCorrectOrigin(request);

            // Origin
            string orgCountCode = "";

            // Destination
            string destCountCode = "";

            // The destination is normalised with ToUpper then Trim, the origin with Trim then
            // ToUpper; both give the same result for ordinary codes.
            if (request.Destination != null
                && !String.IsNullOrWhiteSpace(request.Destination.CountryCode))
            {
                destCountCode = request.Destination.CountryCode.ToUpper().Trim();
            }

            if (request.Origin != null && !string.IsNullOrEmpty(request.Origin.CountryCode))
            {
                orgCountCode = request.Origin.CountryCode.Trim().ToUpper();
            }

            // Documents are offered only when the two countries differ. Example: origin "us " and
            // destination "US" both become "US", so the result is false. Origin US/NY to
            // destination US/PR becomes "US" against "PR" after the rewrite, so the result is
            // true. If both codes are missing, both stay "" and the result is false.
            if (orgCountCode == destCountCode)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Wrapper method for Is Commodity Allowed
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public bool GetCommodityAllowed(AvailabilityRequest request)
        {
            // Same PR rewrite and same comparison as GetDocumentAllowed; the two methods give the
            // same answer for any request.
            ValidateAndCorrectOrigin(request);

            // Origin
            string orgCountCode = "";

            // Destination
            string destCountCode = "";

            if (request.Destination != null
                && !string.IsNullOrWhiteSpace(request.Destination.CountryCode))
            {
                destCountCode = request.Destination.CountryCode.ToUpper().Trim();
            }

            if (request.Origin != null && !string.IsNullOrEmpty(request.Origin.CountryCode))
            {
                orgCountCode = request.Origin.CountryCode.Trim().ToUpper();
            }

            // Returns false for a shipment within one country and true otherwise, including when
            // only one side has a country code.
            if (orgCountCode == destCountCode)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Gets the weight types available
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public List<BaseENUM<WeightType>> GetWeightTypes(AvailabilityRequest request)
        {
            // The rewrite matters here: an origin of US with state PR becomes PR and so is given
            // kilograms, not pounds.
            ValidateAndCorrectOrigin(request);

            // Only a US origin gets pounds; every other origin, including Canada and Puerto Rico,
            // gets kilograms. The result always holds exactly one entry.
            if (request.Origin.CountryCode.Trim().ToUpper() == "US")
            {
                return new List<BaseENUM<WeightType>>() { new BaseENUM<WeightType>() { Value = WeightType.LBS } };
            }

            return new List<BaseENUM<WeightType>>() { new BaseENUM<WeightType>() { Value = WeightType.KGS } };
        }

        /// <summary>
        /// Gets the dimension types
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public List<BaseENUM<DimensionMeasurementType>> GetDimensionTypes(AvailabilityRequest request)
        {
            // Called first so a US/PR origin is turned into PR before the unit choice below.
            ValidateAndCorrectOrigin(request);

            // Mirrors GetWeightTypes: a US origin gives inches, anything else gives centimetres,
            // one entry each time.
            if (request.Origin.CountryCode.Trim().ToUpper() == "US")
            {
                return new List<BaseENUM<DimensionMeasurementType>>() { new BaseENUM<DimensionMeasurementType>() { Value = DimensionMeasurementType.IN } };
            }

            return new List<BaseENUM<DimensionMeasurementType>>() { new BaseENUM<DimensionMeasurementType>() { Value = DimensionMeasurementType.CM } };
        }

        /// <summary>
        /// Gets the services types blocked for shipment
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public List<ServiceType> GetBlockedServiceTypes(AvailabilityRequest request)
        {
            // Reads BlockedServices.XML from the settings folder and turns each listed name into a
            // ServiceType. The file holds a serialized List<string>.
            List<ServiceType> returnValue = new List<ServiceType>();
            List<string> lstServices = new List<String>();

            // Every failure is swallowed, including the exception GetFolder throws for a missing
            // folder, so callers get a list and never an exception from this method.
            try
            {
                string ruleSettingsLib = GetFolder(request);
                // The file name is joined by plain concatenation, so the folder string must end
                // with a directory separator for the file to be found inside it. The same holds
                // for every rule file path in this class.
                string serviceFile = ruleSettingsLib + BlockedServices;

                // A missing file means no service is blocked and the list comes back empty.
                if (File.Exists(serviceFile))
                {
                    using (StreamReader sr = new StreamReader(serviceFile))
                    {
                        XmlSerializer reader = new XmlSerializer(lstServices.GetType());
                        lstServices = (List<string>)reader.Deserialize(sr);

                        foreach (string sub in lstServices)
                        {
                            // Enum.Parse is case-sensitive and throws on an unknown name. The
                            // catch below then returns whatever was parsed before that entry.
                            // Example: names [A, Bogus, C] with Bogus unknown yield only [A].
                            returnValue.Add((ServiceType)Enum.Parse(typeof(ServiceType), sub));
                        }
                    }
                }
            }
            catch (Exception)
            {
            }

            return returnValue;
        }

        /// <summary>
        /// Gets the special services types blocked for shipment
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public List<SpecialServiceTypes> GetBlockedSpecialServiceTypes(AvailabilityRequest request)
        {
            // Same approach as GetBlockedServiceTypes, but it reads BlockedSpecialServices.XML and
            // parses SpecialServiceTypes names.
            List<SpecialServiceTypes> returnValue = new List<SpecialServiceTypes>();
            List<string> lstServices = new List<String>();

            try
            {
                string ruleSettingsLib = GetFolder(request);
                string serviceFile = ruleSettingsLib + BlockedSpecialServices;

                // Without the file the list is empty, so ValidSpecialServices blocks nothing on
                // this basis.
                if (File.Exists(serviceFile))
                {
                    using (StreamReader sr = new StreamReader(serviceFile))
                    {
                        XmlSerializer reader = new XmlSerializer(lstServices.GetType());
                        lstServices = (List<string>)reader.Deserialize(sr);

                        foreach (string sub in lstServices)
                        {
                            // An unknown or wrongly cased name stops the loop; entries already
                            // added are still returned because the exception is swallowed.
                            returnValue.Add((SpecialServiceTypes)Enum.Parse(typeof(SpecialServiceTypes), sub));
                        }
                    }
                }
            }
            catch (Exception)
            {
            }

            return returnValue;
        }

        /// <summary>
        /// Gets the package types
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public List<Enum> GetPackageTypes(AvailabilityRequest request)
        {
            // Packaging comes from PkgRule_<ServiceType>.XML, for example PkgRule_PRIRAVIK_BOX.XML
            // naming follows the enum member name. Options blocked by destination or by a selected
            // special service are left out.
            List<Enum> returnValue = new List<Enum>();
            // Mainly for the PR rewrite, which changes the country codes compared at the end of
            // this method.
            ValidateAndCorrectOrigin(request);

            // Destination
            string destCountCode = request.Destination.CountryCode.Trim().ToUpper();

            // Full Path to Rule Settings
            string ruleSettingsLib = GetFolder(request);

            // FileNotfound
            bool fileNotFound = false;

            //Packaging Matrix
            GenericServiceOptionTypes<PackageTypes> availablePackageTypes = new GenericServiceOptionTypes<PackageTypes>();

            // Destination File
            string serviceFile = ruleSettingsLib + PackageFileEnd + PriraVik.BusinessObjects.EnumNames.MemberName(request.ServiceType) + ".XML";

            // Only file reading and deserialization are guarded. GetFolder was called outside this
            // block, so a missing settings folder reaches the caller as an exception.
            try
            {
                if (File.Exists(serviceFile))
                {
                    using (StreamReader sr = new StreamReader(serviceFile))
                    {
                        XmlSerializer reader = new XmlSerializer(availablePackageTypes.GetType());
                        availablePackageTypes = (GenericServiceOptionTypes<PackageTypes>)reader.Deserialize(sr);
                    }
                }
            }
            catch (Exception)
            {
                // Any read or format error sends the method to the fixed fallback list below.
                fileNotFound = true;
            }

            // The full fixed list is used when there is no real service to look up (NONE, or the
            // integer value 999), or when the rule file is missing or could not be read. In that
            // case the admissibility types at the end are never added.
            if ((int)request.ServiceType == 999
                || request.ServiceType == ServiceType.NONE
                || fileNotFound
                || !File.Exists(serviceFile))
            {
                returnValue.Add(PackageTypes.CustomerPackaging);
                returnValue.Add(PackageTypes.Envelope);
                returnValue.Add(PackageTypes.OTHER);
                returnValue.Add(PackageTypes.Pak);
                returnValue.Add(PackageTypes.Tube);
                returnValue.Add(PackageTypes.Box);
                returnValue.Add(PackageTypes.TenKgBox);
                returnValue.Add(PackageTypes.PRIRAVIK_BOX_20KG);
                returnValue.Add(PackageTypes.TwentyFiveKgBox);

                return returnValue;
            }

            // Each packaging option in the file is kept unless its destination rule rejects the
            // destination or a selected special service blocks it. Options keep the order they
            // have in the file.
            foreach (OptionType<PackageTypes> eoption in availablePackageTypes.Options)
            {
                if (BlockedDestination(eoption.DestinationConstraints, request))
                {
                    continue;
                }

                bool add = true;

                // With no option constraints the packaging is offered whenever the destination
                // allows it.
                if (eoption.OptionConstraints == null || eoption.OptionConstraints.Count < 1)
                {
                    add = true;
                }
                else
                {
                    foreach (SpecialServiceConstraint eoptionblockedservice in eoption.OptionConstraints)
                    {
                        // Only constraints marked Blocked matter for packaging; any other
                        // constraint type on a packaging option is ignored here. Example: a
                        // Blocked constraint on special service X removes the option only when X
                        // is among the selected special services.
                        if (eoptionblockedservice.Constraint == SpecialServiceConstraintType.Blocked
                            && request.SelectedSpecialServices.Contains(eoptionblockedservice.Type))
                        {
                            add = false;
                        }
                    }
                }

                if (add)
                {
                    returnValue.Add(eoption.Type);
                }
            }

            // Because && binds tighter than ||, this reads as (destination CA and not domestic) or
            // ((origin CA or MX) and destination US or PR). Example: origin MX to destination PR
            // qualifies; origin US to CA with Domestic false qualifies; origin CA to MX does not.
            // The codes are compared exactly and case-sensitively as stored on the request after
            // the rewrite.
            if ((request.Destination.CountryCode == "CA" && request.Domestic == false)
                || (request.Origin.CountryCode == "CA" || request.Origin.CountryCode == "MX")
                && (request.Destination.CountryCode == "US" || request.Destination.CountryCode == "PR"))
            {
                // Adds every AdmissibilityPackageType value except NONE. These are a different
                // enum from PackageTypes, which is why the method returns List<Enum>; callers must
                // check the runtime type of each entry.
                foreach (AdmissibilityPackageType ais in Enum.GetValues(typeof(AdmissibilityPackageType)))
                {
                    if (ais.ToString() == "NONE")
                    {
                        continue;
                    }

                    returnValue.Add(ais);
                }
            }

            return returnValue;
        }

        /// <summary>
        /// Gets the services available
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public List<BaseENUM<ServiceType>> GetServices(AvailabilityRequest request)
        {
            // Unlike several other methods, this one stops on a failed validation and returns an
            // empty list, without even the "[Select]" entry.
            List<BaseENUM<ServiceType>> returnValue = new List<BaseENUM<ServiceType>>();

            if (ValidateAndCorrectOrigin(request) == false)
            {
                return returnValue;
            }

            // Origin
            string orgCountCode = "";

            // Destination
            string destCountCode = "";

            // The origin code is trimmed and upper-cased once here so the origin-constraint
            // comparisons below can match codes written in any case.
            if (request.Origin != null && !string.IsNullOrEmpty(request.Origin.CountryCode))
            {
                orgCountCode = request.Origin.CountryCode.Trim().ToUpper();
            }

            // Full Path to Rule Settings
            String ruleSettingsLib = GetFolder(request);

            // Validation has already passed at this point, so the destination and its country code
            // are known to be present.
            destCountCode = request.Destination.CountryCode.Trim().ToUpper();

            ServiceCountryMapping mapping = new ServiceCountryMapping();
            // The rule file is chosen by destination: for example a destination of "de" looks for
            // DE_ServiceRule.XML, then falls back to DEFAULT_ServiceRule.XML if that file is
            // absent.
            string destinationFile = destCountCode + ServiceFileEnding;

            if (!File.Exists(ruleSettingsLib + destinationFile))
            {
                destinationFile = "DEFAULT_ServiceRule.XML";
            }

            // If neither file exists, mapping stays a new empty ServiceCountryMapping.
            // Deserialization errors are not caught here and reach the caller.
            if (File.Exists(ruleSettingsLib + destinationFile))
            {
                using (StreamReader sr = new StreamReader(ruleSettingsLib + destinationFile))
                {
                    XmlSerializer reader =
                        new XmlSerializer(mapping.GetType());
                    mapping = (ServiceCountryMapping)reader.Deserialize(sr);
                }
            }

            // The Domestic flag on the request picks the option set, and servOptType records the
            // choice so that later lookups read the matching item of each service.
            List<ServiceOption> options = new List<ServiceOption>();
            ServiceOptionType servOptType = ServiceOptionType.NONE;

            if (request.Domestic)
            {
                // Domestic path

                options = mapping.GetOption(ServiceOptionType.Domestic);
                servOptType = ServiceOptionType.Domestic;
            }
            else
            {
                // International Path
                options = mapping.GetOption(ServiceOptionType.International);
                servOptType = ServiceOptionType.International;
            }

            // Read once before the loop; a failure inside it only yields an empty list, so nothing
            // is blocked.
            List<ServiceType> blockedServices = GetBlockedServiceTypes(request);

            // Iterates over a copy because services are removed from options inside the loop.
            foreach (ServiceOption option in options.ToArray())
            {
                bool canShip = false;


                // Each service carries items for several option types; only the item for the
                // chosen path holds the origin rule that applies.
                ServiceOptionItem ArrayBySender =  option.Options.FirstOrDefault(k => k.Type == servOptType);

                // With no origin codes in the rule, the service is offered unless it appears in
                // the blocked-services file.
                if (ArrayBySender.OriginConstraints == null
                    || ArrayBySender.OriginConstraints.Code == null
                    || ArrayBySender.OriginConstraints.Code.Count < 1)
                {
                    canShip = true;

                    foreach (var eBlocked in blockedServices)
                    {
                        if (eBlocked == option.ServiceType)
                        {
                            canShip = false;
                        }
                    }
                }
                else
                {
                    // An Allowed rule lists the only permitted origins; any other rule type lists
                    // excluded origins. Rule codes are trimmed and upper-cased before the match.
                    // Example: Allowed with [CA, MX] and origin "mx" gives "MX", so the service
                    // stays; an exclusion rule with the same codes would drop it.
                    if (ArrayBySender.OriginConstraints.Type ==  ConstraintType.Allowed)
                    {
                        canShip = false;

                        foreach (string coi in ArrayBySender.OriginConstraints.Code)
                        {
                            if (coi.ToUpper().Trim() == orgCountCode)
                            {
                                canShip = true;
                            }
                        }
                    }
                    else
                    {
                        canShip = true;

                        foreach (string coi in ArrayBySender.OriginConstraints.Code)
                        {
                            if (coi.ToUpper().Trim() == orgCountCode)
                            {
                                canShip = false;
                            }
                        }
                    }

                    // The blocked-services file is applied after the origin rule, so a blocked
                    // service is dropped even when its origin is permitted.
                    if (canShip)
                    {
                        foreach (var eBlocked in blockedServices)
                        {
                            if (eBlocked == option.ServiceType)
                            {
                                canShip = false;
                            }
                        }
                    }
                }

                if (!canShip)
                {
                    options.Remove(option);
                }
            }

            #region services

            // From here each allowed offering narrows the list to services tagged with it, and the
            // filters apply one after another. Example: with OneRate and Returns both allowed, a
            // service must carry both tags to survive. An offering that is not allowed leaves the
            // list untouched unless an else-branch removes its services.
            if (request.AllowedSubService.Contains(AdditionalServiceOfferings.OneRate))
            {
                //see if the oft is allowed
                AllServicesBut(AdditionalServiceOfferings.OneRate, ref options);
            }

            // When PriraVikFreight is not allowed, services tagged with it are removed rather than
            // just left unnarrowed.
            if (request.AllowedSubService.Contains(AdditionalServiceOfferings.PriraVikFreight))
            {
                //see if the oft is allowed
                AllServicesBut(AdditionalServiceOfferings.PriraVikFreight, ref options);
            }
            else
            {
                RemoveItems(AdditionalServiceOfferings.PriraVikFreight, ref options);
            }

            // If Returns is not allowed, only the ground return service entry is removed; other
            // services tagged with Returns stay.
            if (request.AllowedSubService.Contains(AdditionalServiceOfferings.Returns))
            {
                //see if the oft is allowed
                AllServicesBut(AdditionalServiceOfferings.Returns, ref options);
            }
            else
            {
                // When the ground return service is not in the list, FirstOrDefault finds nothing
                // and the Remove call has no effect.
                options.Remove(options.FirstOrDefault(k => k.ServiceType == ServiceType.PRIRAVIK_GROUND_RETURN_SERVICE));
            }

            if (request.AllowedSubService.Contains(AdditionalServiceOfferings.ReturnCallTag))
            {
                //see if the oft is allowed
                AllServicesBut(AdditionalServiceOfferings.ReturnCallTag, ref options);
            }

            // The two return-label offerings narrow the list only when the destination code is
            // exactly "US". For any other destination they have no effect even when allowed.
            if (request.Destination.CountryCode == "US")
            {
                if (request.AllowedSubService.Contains(AdditionalServiceOfferings.ReturnEmailLabel))
                {
                    //see if the oft is allowed
                    AllServicesBut(AdditionalServiceOfferings.ReturnEmailLabel, ref options);
                }

                if (request.AllowedSubService.Contains(AdditionalServiceOfferings.ReturnPrintedLabel))
                {
                    //see if the oft is allowed
                    AllServicesBut(AdditionalServiceOfferings.ReturnPrintedLabel, ref options);
                }
            }

            // These four offerings work the other way round: services tagged with them are removed
            // unless the offering is allowed, and allowing them narrows nothing.
            if (!request.AllowedSubService.Contains(AdditionalServiceOfferings.FIMS))
            {
                RemoveItems(AdditionalServiceOfferings.FIMS, ref options);
            }

            if (!request.AllowedSubService.Contains(AdditionalServiceOfferings.SameDayCity))
            {
                RemoveItems(AdditionalServiceOfferings.SameDayCity, ref options);
            }

            if (!request.AllowedSubService.Contains(AdditionalServiceOfferings.DirectDistribution))
            {
                RemoveItems(AdditionalServiceOfferings.DirectDistribution, ref options);
            }

            if (!request.AllowedSubService.Contains(AdditionalServiceOfferings.GroundDistribution))
            {
                RemoveItems(AdditionalServiceOfferings.GroundDistribution, ref options);
            }

            #endregion

            // A "[Select]" entry with value NONE is put first unless a NONE service is already
            // present, so the caller's list starts with a placeholder.
            if (options.Count(g => g.ServiceType == ServiceType.NONE) == 0)
            {
                returnValue.Add(new BaseENUM<ServiceType>() { Description = "[Select]", Value = ServiceType.NONE });
            }

            foreach (ServiceOption option in options)
            {
                // The label shown for each service is the ServiceName from its item for the chosen
                // path, so domestic and international names can differ. Services keep their file
                // order after the placeholder.
                returnValue.Add(new BaseENUM<ServiceType>() { Description = option.Options.First(kw => kw.Type == servOptType).ServiceName, Value = option.ServiceType });
            }

            return returnValue;
        }

        /// <summary>
        /// Runs the same file lookup and sub-service filtering as GetServices but returns the full
        /// ServiceOption objects. It differs in three ways: the validation result is not checked,
        /// the blocked-services file is not applied, and the NONE entry is appended at the end
        /// rather than put first.
        /// </summary>
        public List<ServiceOption> GetServiceOptions(AvailabilityRequest request)
        {
            // Called for the PR rewrite; a failed validation does not stop the method here.
            ValidateAndCorrectOrigin(request);

            // Origin
            string orgCountCode = "";

            if (request.Origin != null && !string.IsNullOrEmpty(request.Origin.CountryCode))
            {
                orgCountCode = request.Origin.CountryCode.Trim().ToUpper();
            }

            // Full Path to Rule Settings
            String ruleSettingsLib = GetFolder(request);

            // Destination
            string destCountCode = request.Destination.CountryCode.Trim().ToUpper();

            // Same choice as GetServices: <DEST>_ServiceRule.XML, else DEFAULT_ServiceRule.XML,
            // else an empty mapping.
            ServiceCountryMapping mapping = new ServiceCountryMapping();
            // Destination File
            string destinationFile = destCountCode + ServiceFileEnding;

            if (!File.Exists(ruleSettingsLib + destinationFile))
            {
                destinationFile = "DEFAULT_ServiceRule.XML";
            }

            if (File.Exists(ruleSettingsLib + destinationFile))
            {
                using (StreamReader sr = new StreamReader(ruleSettingsLib + destinationFile))
                {
                    XmlSerializer reader =
                        new XmlSerializer(mapping.GetType());
                    mapping = (ServiceCountryMapping)reader.Deserialize(sr);
                }
            }

            List<ServiceOption> options = new List<ServiceOption>();
            ServiceOptionType servOptType = ServiceOptionType.NONE;

            // servOptType is kept because each service's origin rule sits in the item whose type
            // matches this path.
            if (request.Domestic)
            {
                // Domestic path
                options = mapping.GetOption(ServiceOptionType.Domestic);
                servOptType = ServiceOptionType.Domestic;
            }
            else
            {
                // International Path
                options = mapping.GetOption(ServiceOptionType.International);
                servOptType = ServiceOptionType.International;
            }

            // Iterates over a copy so removals below do not disturb the loop.
            foreach (ServiceOption option in options.ToArray())
            {
                // Sender
                ServiceOptionItem ArrayBySender = option.Options.FirstOrDefault(k => k.Type == servOptType);

                // Only services that carry origin codes are tested. Unconstrained services always
                // stay, since blocked services are not applied in this method.
                if (ArrayBySender.OriginConstraints != null
                    && ArrayBySender.OriginConstraints.Code != null
                    && ArrayBySender.OriginConstraints.Code.Count >= 1)
                {
                    bool canShip = false;

                    // Allowed means only the listed origins may ship; any other type means the
                    // listed origins may not. Codes are normalised before comparison, as in
                    // GetServices.
                    if (ArrayBySender.OriginConstraints.Type == ConstraintType.Allowed)
                    {
                        canShip = false;

                        foreach (string coi in ArrayBySender.OriginConstraints.Code)
                        {
                            if (coi.ToUpper().Trim() == orgCountCode)
                            {
                                canShip = true;
                            }
                        }
                    }
                    else
                    {
                        canShip = true;

                        foreach (string coi in ArrayBySender.OriginConstraints.Code)
                        {
                            if (coi.ToUpper().Trim() == orgCountCode)
                            {
                                canShip = false;
                            }
                        }
                    }

                    if (!canShip)
                    {
                        options.Remove(option);
                    }
                }
            }

            #region services
            // The offering filters below match GetServices step for step, so both methods leave
            // the same set of services for the same request, apart from the blocked-services file.
            if (request.AllowedSubService.Contains(AdditionalServiceOfferings.OneRate))
            {
                // See if the OFT is allowed
                AllServicesBut(AdditionalServiceOfferings.OneRate, ref options);
            }

            if (request.AllowedSubService.Contains(AdditionalServiceOfferings.PriraVikFreight))
            {
                // see if the OFT is allowed
                AllServicesBut(AdditionalServiceOfferings.PriraVikFreight, ref options);
            }
            else
            {
                RemoveItems(AdditionalServiceOfferings.PriraVikFreight, ref options);
            }

            if (request.AllowedSubService.Contains(AdditionalServiceOfferings.Returns))
            {
                //see if the oft is allowed
                AllServicesBut(AdditionalServiceOfferings.Returns, ref options);
            }
            else
            {
                // Only the ground return service is dropped when Returns is not allowed; nothing
                // happens if it is absent.
                options.Remove(options.FirstOrDefault(k => k.ServiceType == ServiceType.PRIRAVIK_GROUND_RETURN_SERVICE));
            }

            if (request.AllowedSubService.Contains(AdditionalServiceOfferings.ReturnCallTag))
            {
                //see if the oft is allowed
                AllServicesBut(AdditionalServiceOfferings.ReturnCallTag, ref options);
            }

            // Return-label filters apply only to an exact "US" destination code.
            if (request.Destination.CountryCode == "US")
            {
                if (request.AllowedSubService.Contains(AdditionalServiceOfferings.ReturnEmailLabel))
                {
                    //see if the oft is allowed
                    AllServicesBut(AdditionalServiceOfferings.ReturnEmailLabel, ref options);
                }

                if (request.AllowedSubService.Contains(AdditionalServiceOfferings.ReturnPrintedLabel))
                {
                    //see if the oft is allowed
                    AllServicesBut(AdditionalServiceOfferings.ReturnPrintedLabel, ref options);
                }
            }

            // Services tagged with these offerings are removed unless the request allows them.
            if (!request.AllowedSubService.Contains(AdditionalServiceOfferings.FIMS))
            {
                RemoveItems(AdditionalServiceOfferings.FIMS, ref options);
            }

            if (!request.AllowedSubService.Contains(AdditionalServiceOfferings.SameDayCity))
            {
                RemoveItems(AdditionalServiceOfferings.SameDayCity, ref options);
            }

            if (!request.AllowedSubService.Contains(AdditionalServiceOfferings.DirectDistribution))
            {
                RemoveItems(AdditionalServiceOfferings.DirectDistribution, ref options);
            }

            if (!request.AllowedSubService.Contains(AdditionalServiceOfferings.GroundDistribution))
            {
                RemoveItems(AdditionalServiceOfferings.GroundDistribution, ref options);
            }

            #endregion

            // The NONE entry is added after all filtering, so AllServicesBut cannot remove it
            // despite its empty item list.
            if (options.Count(g => g.ServiceType == ServiceType.NONE) == 0)
            {
                // Its Options list is empty rather than null, so callers can enumerate the items
                // without a null check.
                options.Add(new ServiceOption() { ServiceType = ServiceType.NONE, Options = new List<ServiceOptionItem>() });
            }

            return options;
        }

        /// <summary>
        /// Keeps only services where at least one item lists the offering in AllowedShipmentType,
        /// and edits the list in place. A service with no items is always removed. Example: items
        /// with [OneRate] and [Returns] survive a OneRate filter; items with [Returns] only do not.
        /// </summary>
        private void AllServicesBut(AdditionalServiceOfferings ads, ref List<ServiceOption> option)
        {
            // Works on a snapshot so removing from the list does not break the enumeration.
            foreach (ServiceOption o in option.ToArray())
            {
                bool remove = true;

                foreach (ServiceOptionItem i in o.Options)
                {
                    if (i.AllowedShipmentType.Contains(ads))
                    {
                        remove = false;
                    }
                }

                if (remove)
                {
                    option.Remove(o);
                }
            }
        }

        /// <summary>
        /// The reverse of AllServicesBut: removes each service where any item lists the offering,
        /// and keeps services with no items. Example: a service whose items carry [FIMS] and [] is
        /// removed by a FIMS filter.
        /// </summary>
        private void RemoveItems(AdditionalServiceOfferings ads, ref List<ServiceOption> option)
        {
            foreach (ServiceOption o in option.ToArray())
            {
                bool remove = false;

                foreach (ServiceOptionItem i in o.Options)
                {
                    if (i.AllowedShipmentType.Contains(ads))
                    {
                        remove = true;
                    }
                }

                if (remove)
                {
                    option.Remove(o);
                }
            }
        }

        /// <summary>
        /// Gets the payment types
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public List<BaseENUM<PaymentTypes>> GetPaymentTypes(AvailabilityRequest request)
        {
            // Payment rules come from SrvPaymentTypes_<member name>.XML, named after the service
            // type's enum member.
            List<BaseENUM<PaymentTypes>> returnValue = new List<BaseENUM<PaymentTypes>>();

            //Payment Matrix
            GenericServiceOptionTypes<PaymentTypes> availableServPayTypes = new GenericServiceOptionTypes<PaymentTypes>();

            // Called for the PR rewrite, which matters for the Collect comparison of country codes
            // below.
            ValidateAndCorrectOrigin(request);

            // Full Path to Rule Settings
            string ruleSettingsLib = GetFolder(request);

            // File
            bool fileNotFound = false;

            string serviceFile = ruleSettingsLib + PaymentFileEnding + PriraVik.BusinessObjects.EnumNames.MemberName(request.ServiceType) + ".XML";

            // Only reading and deserializing are guarded; a missing settings folder from GetFolder
            // still throws to the caller.
            try
            {
                if (File.Exists(serviceFile))
                {
                    using (StreamReader sr = new StreamReader(serviceFile))
                    {
                        XmlSerializer reader =
                            new XmlSerializer(availableServPayTypes.GetType());
                        availableServPayTypes = (GenericServiceOptionTypes<PaymentTypes>)reader.Deserialize(sr);
                    }
                }
            }
            catch (Exception)
            {
                fileNotFound = true;
            }

            // With no real service (NONE or integer 999), or with the file missing or unreadable,
            // every payment type is offered.
            if (request.ServiceType == ServiceType.NONE
                || (int)request.ServiceType == 999
                || !File.Exists(serviceFile)
                || fileNotFound
                )
            {
                // Distinct is needed because Enum.GetValues returns one entry per member name, so
                // members sharing a value would otherwise appear twice. The fallback entries carry
                // no description.
                foreach (PaymentTypes ais in Enum.GetValues(typeof(PaymentTypes)).Cast<PaymentTypes>().Distinct())
                {
                    returnValue.Add(new BaseENUM<PaymentTypes>() { Value = ais });
                }
            }
            else
            {
                // Each payment option from the file is kept unless its destination rule, the
                // Collect rule or its special-service constraints exclude it.
                foreach (OptionType<PaymentTypes> eoption in availableServPayTypes.Options)
                {
                    if (BlockedDestination(eoption.DestinationConstraints, request))
                    {
                        continue;
                    }

                    var add = true;

                    // Collect is offered only when origin and destination country codes are equal,
                    // compared exactly and case-sensitively as stored. A US to PR shipment, after
                    // the rewrite, does not get Collect.
                    if (eoption.Type == PaymentTypes.Collect && request.Destination.CountryCode != request.Origin.CountryCode)
                    {
                        add = false;
                    }
                    else if (eoption.OptionConstraints == null || eoption.OptionConstraints.Count < 1)
                    {
                        add = true;
                    }
                    else
                    {
                        // Required constraints need the special service to be selected; every
                        // other constraint type is treated as blocking. Example: constraints
                        // [Required X, Blocked Y] keep the option when only X is selected, and
                        // drop it when X and Y are both selected or when X is missing.
                        foreach (SpecialServiceConstraint eoptionblockedservice in eoption.OptionConstraints)
                        {
                            if (eoptionblockedservice.Constraint == SpecialServiceConstraintType.Required)
                            {
                                // Required
                                if (!request.SelectedSpecialServices.Contains(eoptionblockedservice.Type))
                                {
                                    add = false;
                                }
                            }
                            else
                            {
                                // Blocked
                                if (request.SelectedSpecialServices.Contains(eoptionblockedservice.Type))
                                {
                                    add = false;
                                }
                            }
                        }
                    }

                    // Add?
                    if (add)
                    {
                        // Entries from the file carry the rule's CustomDescription, unlike the
                        // fallback entries.
                        returnValue.Add(new BaseENUM<PaymentTypes>()
                        {
                            Value = eoption.Type,
                            Description =
                                eoption.CustomDescription
                        });
                    }
                }
            }

            return returnValue;
        }

        /// <summary>
        /// Gets the duty tax payment types
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public List<BaseENUM<DutyTaxPaymentTypes>> GetDutyTaxPaymentTypes(AvailabilityRequest request)
        {
            // A fixed list that does not depend on the request, starting with the "[Select]"
            // placeholder.
            return new List<BaseENUM<DutyTaxPaymentTypes>>()
                {
                    new BaseENUM<DutyTaxPaymentTypes>() { Value = DutyTaxPaymentTypes.NONE, Description = "[Select]" },
                    new BaseENUM<DutyTaxPaymentTypes>() { Value = DutyTaxPaymentTypes.BillSender, Description = "Bill Sender" },
                    new BaseENUM<DutyTaxPaymentTypes>() { Value = DutyTaxPaymentTypes.BillRecipient, Description = "Bill Recipient" },
                    new BaseENUM<DutyTaxPaymentTypes>() { Value = DutyTaxPaymentTypes.BillThirdParty, Description = "Bill Third Party" }
                };
        }

        /// <summary>
        /// Gets the special services available
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public List<BaseENUM<SpecialServiceTypes>> GetSpecialServices(AvailabilityRequest request)
        {
            // Special-service rules come from SrvSpecialServices_<member name>.XML, named after
            // the service type's enum member.
            List<BaseENUM<SpecialServiceTypes>> returnValue = new List<BaseENUM<SpecialServiceTypes>>();

            // Returns an empty list on failed validation, before the settings folder is touched.
            if (ValidateAndCorrectOrigin(request) == false)
            {
                return returnValue;
            }

            // Full Path to Rule Settings
            string ruleSettingsLib = GetFolder(request);

            // Init
            bool fileNotFound = false;

            SpecialServiceOptions mapping = new SpecialServiceOptions();
            // Service File
            string serviceFile = ruleSettingsLib + SpecialFileEnding + PriraVik.BusinessObjects.EnumNames.MemberName(request.ServiceType) + ".XML";

            // Only reading and deserializing are guarded here; a missing settings folder from
            // GetFolder throws to the caller.
            try
            {
                if (File.Exists(serviceFile))
                {
                    using (StreamReader sr = new StreamReader(serviceFile))
                    {
                        XmlSerializer reader = new XmlSerializer(mapping.GetType());
                        mapping = (SpecialServiceOptions)reader.Deserialize(sr);
                    }
                }
            }
            catch (Exception)
            {
                fileNotFound = true;
            }

            // Same fallback rule as for payment types. The fixed list below includes a NONE entry,
            // carries no descriptions, and is returned before the cargo and return-call-tag
            // adjustments.
            if (request.ServiceType == ServiceType.NONE || (int)request.ServiceType == 999
                || !File.Exists(serviceFile) || fileNotFound)
            {
                returnValue.Add(new BaseENUM<SpecialServiceTypes>() { Value = SpecialServiceTypes.ADD_EMAIL_RECEIPT });
                returnValue.Add(new BaseENUM<SpecialServiceTypes>() { Value = SpecialServiceTypes.NONE });
                returnValue.Add(new BaseENUM<SpecialServiceTypes>() { Value = SpecialServiceTypes.HazMat });
                returnValue.Add(new BaseENUM<SpecialServiceTypes>() { Value = SpecialServiceTypes.DryIce });
                returnValue.Add(new BaseENUM<SpecialServiceTypes>() { Value = SpecialServiceTypes.DoNotBreakDownPallet });
                returnValue.Add(new BaseENUM<SpecialServiceTypes>() { Value = SpecialServiceTypes.FreezableProtection });
                returnValue.Add(new BaseENUM<SpecialServiceTypes>() { Value = SpecialServiceTypes.HoldAtPriraVikLocation });
                returnValue.Add(new BaseENUM<SpecialServiceTypes>() { Value = SpecialServiceTypes.APPOINTMENT });
                returnValue.Add(new BaseENUM<SpecialServiceTypes>() { Value = SpecialServiceTypes.NonStandardPackage });
                returnValue.Add(new BaseENUM<SpecialServiceTypes>() { Value = SpecialServiceTypes.RETURN_SHIPMENT_3RD_OVERLABEL });
                returnValue.Add(new BaseENUM<SpecialServiceTypes>() { Value = SpecialServiceTypes.SignatureOptions });
                returnValue.Add(new BaseENUM<SpecialServiceTypes>() { Value = SpecialServiceTypes.PROACTIVE_EXCEPTION });

                return returnValue;
            }

            #region domestic

            // Domestic option
            if (request.Domestic)
            {
                // Domestic and international requests read different AllowedTypes entries of the
                // same file.
                returnValue = ValidSpecialServices(request, mapping, ServiceOptionType.Domestic);
            }
            else
            {
                // International option
                returnValue = ValidSpecialServices(request, mapping, ServiceOptionType.International);
            }
            #endregion
            // Cargo Aircraft Only
            if (request.ShipmentType == ShipmentType.INTERNATIONAL)
            {
                // CARGO_AIRCRAFT_ONLY is decided by request.ShipmentType, not by the Domestic flag
                // used above, and is added without consulting the rule file.
                returnValue.Add(new BaseENUM<SpecialServiceTypes>() { Value = SpecialServiceTypes.CARGO_AIRCRAFT_ONLY });
            }

            // Runs after the cargo entry is added so that a return call tag also removes
            // CARGO_AIRCRAFT_ONLY, together with the three other services listed below.
            if (request.AllowedSubService.Contains(AdditionalServiceOfferings.ReturnCallTag))
            {
                returnValue.Remove(returnValue.FirstOrDefault(k => k.Value == SpecialServiceTypes.DoNotBreakDownPallet));
                returnValue.Remove(returnValue.FirstOrDefault(k => k.Value == SpecialServiceTypes.CARGO_AIRCRAFT_ONLY));
                returnValue.Remove(returnValue.FirstOrDefault(k => k.Value == SpecialServiceTypes.HoldAtPriraVikLocation));
                returnValue.Remove(returnValue.FirstOrDefault(k => k.Value == SpecialServiceTypes.PROACTIVE_EXCEPTION));
            }

            return returnValue;
        }

        /// <summary>
        /// Builds the special-service list for one path (domestic or international) from the file's
        /// options. Each option entry for that path is checked against destination, origin,
        /// already-selected special services and the blocked list. One row is added for every
        /// matching entry that passes.
        /// </summary>
        private List<BaseENUM<SpecialServiceTypes>> ValidSpecialServices(AvailabilityRequest request, SpecialServiceOptions mapping, ServiceOptionType shipmentType)
        {
            List<BaseENUM<SpecialServiceTypes>> returnValue = new List<BaseENUM<SpecialServiceTypes>>();

            // Logs and returns an empty list when there is no destination code, so
            // BlockedDestination below always has one to test.
            if (request == null || request.Destination == null || String.IsNullOrEmpty(request.Destination.CountryCode))
            {
                LogError("Invalid Destination Country Code");
                return returnValue;
            }

            // The blocked list is read once for all options; if it fails to load it comes back
            // empty and blocks nothing.
            List<SpecialServiceTypes> blockedTypes = GetBlockedSpecialServiceTypes(request);

            foreach (SpecialServiceOption option in mapping.Options)
            {
                if (option.AllowedTypes.Count(srt => srt.ShipmentType == shipmentType) > 0)
                {
                    foreach (SpecialServiceShipmentType type in option.AllowedTypes.Where(srt => srt.ShipmentType == shipmentType))
                    {
                        bool destintationValid = false;
                        bool originValid = false;

                        // Passes when the destination rule allows the destination and no selected
                        // special service appears in the option's BlockedByOptions. Example:
                        // option Y with BlockedByOptions [X] fails when X is selected.
                        if (BlockedDestination(type.DestinationConstraints, request) == false)
                        {
                            // With no BlockedByOptions, or no selected special services, only the
                            // destination rule matters.
                            if (option.BlockedByOptions == null || request.SelectedSpecialServices == null
                                || request.SelectedSpecialServices.Count < 1)
                            {
                                destintationValid = true;
                            }
                            else
                            {
                                if (!option.BlockedByOptions.Any(p => request.SelectedSpecialServices.Any(t => p.Equals(t))))
                                {
                                    destintationValid = true;
                                }
                                else
                                {
                                    destintationValid = false;
                                }
                            }
                        }

                        // The same test against the origin rule; the BlockedByOptions check is
                        // repeated, so a conflict with a selected service fails both flags.
                        if (BlockedOrigin(type.OriginConstraints, request) == false)
                        {
                            if (option.BlockedByOptions == null || request.SelectedSpecialServices == null
                                || request.SelectedSpecialServices.Count < 1)
                            {
                                originValid = true;
                            }
                            else
                            {
                                if (!option.BlockedByOptions.Any(p => request.SelectedSpecialServices.Any(t => p.Equals(t))))
                                {
                                    originValid = true;
                                }
                                else
                                {
                                    originValid = false;
                                }
                            }
                        }

                        bool conflictingSpecialService = false;

                        // An option listed in BlockedSpecialServices.XML is never offered,
                        // whatever its country rules say.
                        foreach (SpecialServiceTypes typetoCheck in blockedTypes)
                        {
                            if (typetoCheck == option.Option)
                            {
                                conflictingSpecialService = true;
                            }
                        }

                        // All three conditions must hold; either country rule alone can exclude
                        // the option.
                        if (destintationValid && originValid && !conflictingSpecialService)
                        {
                            returnValue.Add(new BaseENUM<SpecialServiceTypes>()
                            {
                                Value = option.Option,
                                Description = option.CustomName
                            });
                        }
                    }
                }
            }

            return returnValue;
        }

        /// <summary>
        /// True when any blocked special service type is among those already selected on the
        /// request.
        /// </summary>
        private bool ConflictingSpecialService(AvailabilityRequest request, List<SpecialServiceTypes> blockedTypes)
        {
            return blockedTypes.Any(p => request.SelectedSpecialServices.Any(t => p.Equals(t)));
        }

        /// <summary>
        /// Determines if a Destination is Blocked
        /// </summary>
        /// <param name="countryConstraint"></param>
        /// <param name="request"></param>
        /// <returns></returns>
        bool BlockedDestination(CountryConstraints countryConstraint, AvailabilityRequest request)
        {
            if (countryConstraint == null || countryConstraint.Code == null || countryConstraint.Code.Count == 0)
            {
                return false;
            }

            if (request == null || request.Destination == null ||
                String.IsNullOrEmpty(request.Destination.CountryCode))
            {
                return false;
            }

            string destinationCountry = request.Destination.CountryCode.Trim().ToUpper();

            // INCLUDE - ONLY COUNTRIES IN THE RULE ARE ALLOWED
            if (countryConstraint.Type == ConstraintType.Allowed)
            {
                // THE ONLY COUNTRIES ALLOWED ARE -COUNTRIES IN THE RULE
                if (countryConstraint.Code.Contains(destinationCountry))
                {
                    return false;
                }

                // Not Found
                return true;
            }

            // EXCLUDE - COUNTRIES IN THE RULE ARE NOT ALLOWED
            if (countryConstraint.Code.Contains(destinationCountry))
            {
                // FOUND SO NOT ADD IT
                return true;
            }

            // Not Found
            return false;
        }

        /// <summary>
        /// Determines if a Origin is Blocked
        /// </summary>
        /// <param name="countryConstraint"></param>
        /// <param name="request"></param>
        /// <returns></returns>
        private bool BlockedOrigin(CountryConstraints countryConstraint, AvailabilityRequest request)
        {
            if (countryConstraint == null || countryConstraint.Code == null || countryConstraint.Code.Count == 0)
            {
                return false;
            }

            if (request == null || request.Origin == null ||
                String.IsNullOrEmpty(request.Origin.CountryCode))
            {
                return false;
            }

            string originCountry = request.Origin.CountryCode.Trim().ToUpper();

            // INCLUDE - ONLY COUNTRIES IN THE RULE ARE ALLOWED
            if (countryConstraint.Type == ConstraintType.Allowed)
            {
                // THE ONLY COUNTRIES ALLOWED ARE -COUNTRIES IN THE RULE
                if (countryConstraint.Code.Contains(originCountry))
                {
                    return false;
                }

                // Not Found
                return true;
            }

            // EXCLUDE - COUNTRIES IN THE RULE ARE NOT ALLOWED
            if (countryConstraint.Code.Contains(originCountry))
            {
                // FOUND SO NOT ADD IT
                return true;
            }

            // Not Found
            return false;
        }

        /// <summary>
        /// Returns the Valid Rule Set Folder To Be Used In Service Availability
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        private String GetFolder(AvailabilityRequest request)
        {
            string ruleSettingsLib = Paths.SettingsPath;

            if (!String.IsNullOrEmpty(request.AlternateSettingsFolder))
            {
                ruleSettingsLib = request.AlternateSettingsFolder;
            }

            if (!System.IO.Directory.Exists(ruleSettingsLib))
            {
                throw new Exception("Settings folder is missing `" + ruleSettingsLib + "`");
            }
            return ruleSettingsLib;
        }

        /// <summary>
        /// True when the request allows any of the four return offerings (call tag, email label,
        /// printed label, returns). False for a null request or a null AllowedSubService list.
        /// </summary>
        private bool Return(AvailabilityRequest r)
        {
            if (r == null || r.AllowedSubService == null)
            {
                return false;
            }

            if (r.AllowedSubService.Contains(AdditionalServiceOfferings.ReturnCallTag))
            {
                return true;
            }

            if (r.AllowedSubService.Contains(AdditionalServiceOfferings.ReturnEmailLabel))
            {
                return true;
            }

            if (r.AllowedSubService.Contains(AdditionalServiceOfferings.ReturnPrintedLabel))
            {
                return true;
            }

            if (r.AllowedSubService.Contains(AdditionalServiceOfferings.Returns))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Gets all available CODCollectionTypes
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public List<BaseENUM<CODCollectionType>> GetCODCollectionTypes(AvailabilityRequest request)
        {
            // The "[Select]" placeholder always comes first, followed by the collection types for
            // the service type.
            List<BaseENUM<CODCollectionType>> types = new List<BaseENUM<CODCollectionType>>();

            types.Add(new BaseENUM<CODCollectionType>() { Value = CODCollectionType.None, Description = "[Select]" });

            // Two freight-economy and freight-priority services share one set, the two
            // overnight/one-day freight services share another, and every other service type,
            // including NONE, gets the default pair.
            switch (request.ServiceType)
            {
                case ServiceType.PriraVikFreightEconomy:
                case ServiceType.PriraVikFreightPriority:
                    types.Add(new BaseENUM<CODCollectionType>() { Value = CODCollectionType.ExpressCompanyCheck });
                    types.Add(new BaseENUM<CODCollectionType>() { Value = CODCollectionType.GroundGuaranteedFunds });
                    types.Add(new BaseENUM<CODCollectionType>() { Value = CODCollectionType.GroundCurrency });
                    break;
                case ServiceType.FirstOvernightFreight:
                case ServiceType.OneDayFreight:
                    types.Add(new BaseENUM<CODCollectionType>() { Value = CODCollectionType.ExpressCashiersCheck });
                    types.Add(new BaseENUM<CODCollectionType>() { Value = CODCollectionType.GroundAnyPaymentType });
                    types.Add(new BaseENUM<CODCollectionType>() { Value = CODCollectionType.GroundCurrency });
                    break;
                default:
                    types.Add(new BaseENUM<CODCollectionType>() { Value = CODCollectionType.ExpressCompanyCheck });
                    types.Add(new BaseENUM<CODCollectionType>() { Value = CODCollectionType.LTLPersonalCheck, });
                    break;
            }

            return types;
        }
        #endregion
    }
}
