namespace PriraVik.Data.SQLProvider.Migrations
{
    public sealed partial class Core
    {
        /// <summary>
        /// Creates the tables that Down drops, as they stood before the later migrations: the
        /// columns those migrations add are left out, and the columns they alter have their earlier
        /// lengths. The keys and indexes are those Down removes; the foreign keys go in last, as
        /// Users, Groups and AddressBooks point at one another.
        /// </summary>
        public override void Up()
        {
            CreateTable(
                "dbo.AddressBooks",
                c => new
                    {
                        ID = c.Int(nullable: false, identity: true),
                        AddressID = c.String(nullable: false, maxLength: 50),
                        LocationNumber = c.String(maxLength: 10),
                        AccountNumber = c.String(maxLength: 11),
                        DutiesAndTaxesAccountNumber = c.String(maxLength: 11),
                        OtherEmailAddress1 = c.String(maxLength: 130),
                        OtherEmailAddress1Language = c.String(maxLength: 20),
                        OtherEmailAddress1Format = c.String(maxLength: 10),
                        OtherEmailAddress2 = c.String(maxLength: 130),
                        OtherEmailAddress2Language = c.String(maxLength: 20),
                        OtherEmailAddress2Format = c.String(maxLength: 10),
                        VerificationCompleted = c.Boolean(nullable: false),
                        ShipperRecipientRelated = c.Boolean(nullable: false),
                        TaxID = c.String(maxLength: 15),
                        TaxIDType = c.String(maxLength: 2),
                        BrokerID = c.String(maxLength: 50),
                        ContactID = c.Int(nullable: false),
                        UserID = c.Int(),
                        GroupID = c.Int(),
                    })
                .PrimaryKey(t => t.ID)
                .Index(t => t.GroupID)
                .Index(t => t.UserID)
                .Index(t => t.ContactID);

            CreateTable(
                "dbo.AddressBookAdditionalInformations",
                c => new
                    {
                        ID = c.Int(nullable: false, identity: true),
                        PreferenceType = c.String(nullable: false, maxLength: 90),
                        Value = c.String(nullable: false, maxLength: 90),
                        AddressID = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.ID)
                .Index(t => t.AddressID);

            CreateTable(
                "dbo.ContactAddresses",
                c => new
                    {
                        ID = c.Int(nullable: false, identity: true),
                        Country = c.String(nullable: false, maxLength: 2),
                        Contact = c.String(maxLength: 40),
                        Company = c.String(maxLength: 40),
                        Address1 = c.String(maxLength: 39),
                        Address2 = c.String(maxLength: 39),
                        City = c.String(maxLength: 39),
                        State = c.String(maxLength: 2),
                        PostalCode = c.String(maxLength: 15),
                        PhoneNumber = c.String(maxLength: 15),
                        PhoneExtension = c.String(maxLength: 9),
                        EmailAddress = c.String(maxLength: 130),
                        EmailAddressLanguage = c.String(maxLength: 20),
                        EmailAddressFormat = c.String(maxLength: 10),
                        FaxNumber = c.String(maxLength: 15),
                        Residential = c.Boolean(nullable: false),
                    })
                .PrimaryKey(t => t.ID);

            CreateTable(
                "dbo.Groups",
                c => new
                    {
                        ID = c.Int(nullable: false, identity: true),
                        GroupName = c.String(nullable: false, maxLength: 200),
                        ParentID = c.Int(),
                        AddressBook_ID = c.Int(),
                    })
                .PrimaryKey(t => t.ID)
                .Index(t => t.AddressBook_ID)
                .Index(t => t.ParentID);

            CreateTable(
                "dbo.ExternalGroupToInternalGroups",
                c => new
                    {
                        ID = c.Int(nullable: false, identity: true),
                        ExternalGroupName = c.String(maxLength: 150),
                        InternalGroupID = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.ID)
                .Index(t => t.InternalGroupID);

            CreateTable(
                "dbo.GroupsRoles",
                c => new
                    {
                        ID = c.Int(nullable: false, identity: true),
                        ImplementationOrder = c.Int(nullable: false),
                        GroupID = c.Int(nullable: false),
                        RoleID = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.ID)
                .Index(t => t.RoleID)
                .Index(t => t.GroupID);

            CreateTable(
                "dbo.Roles",
                c => new
                    {
                        ID = c.Int(nullable: false, identity: true),
                        RoleName = c.String(nullable: false, maxLength: 200),
                    })
                .PrimaryKey(t => t.ID);

            CreateTable(
                "dbo.RolesSecuredItems",
                c => new
                    {
                        ID = c.Int(nullable: false, identity: true),
                        KeyName = c.String(nullable: false, maxLength: 200),
                        DefaultValue = c.String(maxLength: 200),
                        Disabled = c.Boolean(nullable: false),
                        DeniedItems = c.String(),
                        IsDefaultSet = c.Boolean(nullable: false),
                        RoleID = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.ID)
                .Index(t => t.RoleID);

            CreateTable(
                "dbo.UsersRoles",
                c => new
                    {
                        ID = c.Int(nullable: false, identity: true),
                        ImplementationOrder = c.Int(nullable: false),
                        UserID = c.Int(nullable: false),
                        RoleID = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.ID)
                .Index(t => t.RoleID)
                .Index(t => t.UserID);

            CreateTable(
                "dbo.Users",
                c => new
                    {
                        ID = c.Int(nullable: false, identity: true),
                        UserName = c.String(nullable: false, maxLength: 50),
                        UserFullName = c.String(maxLength: 200),
                        Password = c.String(nullable: false, maxLength: 50),
                        NaCl = c.String(nullable: false, maxLength: 50),
                        Disabled = c.Boolean(nullable: false),
                        ExternalProviderName = c.String(maxLength: 300),
                        AddressBook_ID = c.Int(),
                    })
                .PrimaryKey(t => t.ID)
                .Index(t => t.AddressBook_ID);

            CreateTable(
                "dbo.UserGroups",
                c => new
                    {
                        ID = c.Int(nullable: false, identity: true),
                        GroupID = c.Int(nullable: false),
                        UserID = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.ID)
                .Index(t => t.UserID)
                .Index(t => t.GroupID);

            CreateTable(
                "dbo.Brokers",
                c => new
                    {
                        ID = c.Int(nullable: false, identity: true),
                        BrokerName = c.String(nullable: false, maxLength: 20),
                        PagerNumber = c.String(maxLength: 15),
                        TaxID = c.String(maxLength: 20),
                        AccountNumber = c.String(maxLength: 11),
                        ContactID = c.Int(nullable: false),
                        UserID = c.Int(),
                        GroupID = c.Int(),
                    })
                .PrimaryKey(t => t.ID)
                .Index(t => t.GroupID)
                .Index(t => t.UserID)
                .Index(t => t.ContactID);

            CreateTable(
                "dbo.Cities",
                c => new
                    {
                        ID = c.Int(nullable: false, identity: true),
                        PostalCode = c.String(maxLength: 20),
                        Name = c.String(nullable: false, maxLength: 50),
                        DefaultCity = c.Boolean(nullable: false),
                        CountryCode = c.String(maxLength: 2),
                        StateCode = c.String(maxLength: 2),
                        State_ID = c.Int(),
                    })
                .PrimaryKey(t => t.ID)
                .Index(t => t.State_ID)
                .Index(t => t.CountryCode);

            CreateTable(
                "dbo.Countries",
                c => new
                    {
                        Code = c.String(nullable: false, maxLength: 2),
                        Name = c.String(nullable: false, maxLength: 100),
                        CityStateLookup = c.Boolean(nullable: false),
                    })
                .PrimaryKey(t => t.Code);

            CreateTable(
                "dbo.States",
                c => new
                    {
                        ID = c.Int(nullable: false, identity: true),
                        Code = c.String(nullable: false, maxLength: 2),
                        Name = c.String(maxLength: 75),
                        CountryCode = c.String(maxLength: 2),
                    })
                .PrimaryKey(t => t.ID)
                .Index(t => t.CountryCode);

            CreateTable(
                "dbo.Commodities",
                c => new
                    {
                        ID = c.Int(nullable: false, identity: true),
                        Name = c.String(nullable: false, maxLength: 50),
                        Description = c.String(nullable: false, maxLength: 451),
                        NumberOfUnits = c.Double(nullable: false),
                        UnitOfMeasure = c.String(nullable: false),
                        UnitValue = c.Double(nullable: false),
                        CurrencyType = c.String(nullable: false),
                        Weight = c.Double(nullable: false),
                        WeightType = c.String(nullable: false),
                        CountryOfManufacture = c.String(nullable: false),
                        HarmonizedCode = c.String(),
                        PartNumber = c.String(maxLength: 255),
                        MarksAndNumbers = c.String(maxLength: 255),
                        SmartpostURL = c.String(maxLength: 255),
                        ExportLicenseNumber = c.String(maxLength: 20),
                        ExportLicenseExpirationDate = c.DateTime(),
                        UserID = c.Int(),
                        GroupID = c.Int(),
                    })
                .PrimaryKey(t => t.ID)
                .Index(t => t.GroupID)
                .Index(t => t.UserID);

            CreateTable(
                "dbo.SeedItems",
                c => new
                    {
                        ID = c.Int(nullable: false, identity: true),
                        UpdateDate = c.DateTime(nullable: false),
                        SeedName = c.String(nullable: false, maxLength: 120),
                        TableName = c.String(nullable: false, maxLength: 120),
                    })
                .PrimaryKey(t => t.ID);

            CreateTable(
                "dbo.DataSourceSettingsFiles",
                c => new
                    {
                        ID = c.Int(nullable: false, identity: true),
                        Name = c.String(nullable: false, maxLength: 100),
                        SettingType = c.String(nullable: false, maxLength: 100),
                        SubType = c.String(maxLength: 100),
                        XML = c.String(),
                        InsertDate = c.DateTime(nullable: false),
                        DataSourceID = c.Int(),
                        UserID = c.Int(),
                        GroupID = c.Int(),
                    })
                .PrimaryKey(t => t.ID)
                .Index(t => t.GroupID)
                .Index(t => t.UserID)
                .Index(t => t.DataSourceID);

            CreateTable(
                "dbo.ProviderSources",
                c => new
                    {
                        ProviderID = c.Int(nullable: false, identity: true),
                        InsertDate = c.DateTime(nullable: false),
                        DataSourceType = c.String(nullable: false, maxLength: 150),
                        EncryptedDataSource = c.String(),
                        Name = c.String(nullable: false, maxLength: 150),
                        UniqueProviderGUID = c.String(nullable: false, maxLength: 45),
                        UserID = c.Int(),
                        GroupID = c.Int(),
                    })
                .PrimaryKey(t => t.ProviderID)
                .Index(t => t.GroupID)
                .Index(t => t.UserID);

            CreateTable(
                "dbo.DefaultUserProfiles",
                c => new
                    {
                        ID = c.Int(nullable: false, identity: true),
                        InsertDate = c.DateTime(nullable: false),
                        UserID = c.String(nullable: false, maxLength: 100),
                        ProfileID = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.ID)
                .Index(t => t.ProfileID);

            CreateTable(
                "dbo.UserProfiles",
                c => new
                    {
                        ID = c.Int(nullable: false, identity: true),
                        Name = c.String(nullable: false, maxLength: 200),
                        UserID = c.Int(),
                        GroupID = c.Int(),
                    })
                .PrimaryKey(t => t.ID)
                .Index(t => t.GroupID)
                .Index(t => t.UserID);

            CreateTable(
                "dbo.Dimensions",
                c => new
                    {
                        ID = c.Int(nullable: false, identity: true),
                        Name = c.String(nullable: false, maxLength: 40),
                        Length = c.Int(nullable: false),
                        Width = c.Int(nullable: false),
                        Height = c.Int(nullable: false),
                        Units = c.String(nullable: false, maxLength: 2),
                        UserID = c.Int(),
                        GroupID = c.Int(),
                    })
                .PrimaryKey(t => t.ID)
                .Index(t => t.GroupID)
                .Index(t => t.UserID);

            CreateTable(
                "dbo.FSMCafeMeters",
                c => new
                    {
                        ID = c.Int(nullable: false, identity: true),
                        AccountNumber = c.String(nullable: false, maxLength: 70),
                        MeterNumber = c.String(nullable: false, maxLength: 70),
                        AddressID = c.Int(nullable: false),
                        UserID = c.Int(),
                        GroupID = c.Int(),
                    })
                .PrimaryKey(t => t.ID)
                .Index(t => t.GroupID)
                .Index(t => t.UserID)
                .Index(t => t.AddressID);

            CreateTable(
                "dbo.FSMCafes",
                c => new
                    {
                        ID = c.Int(nullable: false, identity: true),
                        Name = c.String(nullable: false, maxLength: 100),
                        Address = c.String(nullable: false, maxLength: 50),
                        Port = c.Int(nullable: false),
                        UserID = c.Int(),
                        GroupID = c.Int(),
                    })
                .PrimaryKey(t => t.ID)
                .Index(t => t.GroupID)
                .Index(t => t.UserID);

            CreateTable(
                "dbo.FSMSServers",
                c => new
                    {
                        ID = c.Int(nullable: false, identity: true),
                        Name = c.String(nullable: false, maxLength: 50),
                        Address = c.String(nullable: false, maxLength: 120),
                        Port = c.Int(nullable: false),
                        ServerTimeOut = c.Int(nullable: false),
                        UserID = c.Int(),
                        GroupID = c.Int(),
                    })
                .PrimaryKey(t => t.ID)
                .Index(t => t.GroupID)
                .Index(t => t.UserID);

            CreateTable(
                "dbo.HazardousMaterials",
                c => new
                    {
                        ID = c.Int(nullable: false, identity: true),
                        Name = c.String(nullable: false, maxLength: 25),
                        UNIdentificationNumber = c.String(maxLength: 25),
                        TechnicalName = c.String(maxLength: 255),
                        Quantity = c.Double(nullable: false),
                        UnitOfMeasure = c.String(maxLength: 20),
                        PackingGroup = c.String(maxLength: 10),
                        HazardousClass = c.String(maxLength: 50),
                        ShippingNameOfMaterial = c.String(nullable: false, maxLength: 50),
                        ExemptionNumber = c.String(maxLength: 255),
                        PackageQuantityAndType = c.String(maxLength: 255),
                        UserID = c.Int(),
                        GroupID = c.Int(),
                    })
                .PrimaryKey(t => t.ID)
                .Index(t => t.GroupID)
                .Index(t => t.UserID);

            CreateTable(
                "dbo.Images",
                c => new
                    {
                        ID = c.Int(nullable: false, identity: true),
                        Name = c.String(nullable: false, maxLength: 255),
                        Path = c.String(nullable: false, maxLength: 700),
                        ImageType = c.String(nullable: false, maxLength: 20),
                        UserID = c.Int(),
                        GroupID = c.Int(),
                    })
                .PrimaryKey(t => t.ID)
                .Index(t => t.GroupID)
                .Index(t => t.UserID);

            CreateTable(
                "dbo.IORItems",
                c => new
                    {
                        ID = c.Int(nullable: false, identity: true),
                        BusinessCode = c.String(nullable: false, maxLength: 40),
                        BrokerName = c.String(maxLength: 40),
                        BrokerPhoneNumber = c.String(maxLength: 15),
                        TaxID = c.String(maxLength: 20),
                        AccountNumber = c.String(maxLength: 11),
                        ThirdPartyAccountNumber = c.String(maxLength: 11),
                        ContactID = c.Int(nullable: false),
                        UserID = c.Int(),
                        GroupID = c.Int(),
                    })
                .PrimaryKey(t => t.ID)
                .Index(t => t.GroupID)
                .Index(t => t.UserID)
                .Index(t => t.ContactID);

            CreateTable(
                "dbo.ProductCodes",
                c => new
                    {
                        ID = c.Int(nullable: false, identity: true),
                        Code = c.String(nullable: false, maxLength: 25),
                        AccountNumber = c.String(maxLength: 10),
                        EmployeeID = c.String(maxLength: 10),
                        ModuleID = c.String(maxLength: 100),
                        ModuleName = c.String(maxLength: 100),
                        InsertDate = c.DateTime(nullable: false),
                    })
                .PrimaryKey(t => t.ID);

            CreateTable(
                "dbo.ReferenceItems",
                c => new
                    {
                        ID = c.Int(nullable: false, identity: true),
                        ReferenceID = c.String(nullable: false, maxLength: 39),
                        Value = c.String(nullable: false, maxLength: 39),
                        ReferenceType = c.String(nullable: false, maxLength: 2),
                        UserID = c.Int(),
                        GroupID = c.Int(),
                    })
                .PrimaryKey(t => t.ID)
                .Index(t => t.GroupID)
                .Index(t => t.UserID);

            CreateTable(
                "dbo.SecuredDatabaseItems",
                c => new
                    {
                        ID = c.Int(nullable: false, identity: true),
                        GroupID = c.Int(),
                        UserID = c.Int(),
                        ItemTypeID = c.String(nullable: false, maxLength: 40),
                        ItemID = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.ID)
                .Index(t => t.UserID)
                .Index(t => t.GroupID);

            CreateTable(
                "dbo.Senders",
                c => new
                    {
                        ID = c.Int(nullable: false, identity: true),
                        SenderName = c.String(nullable: false, maxLength: 50),
                        TaxID = c.String(maxLength: 20),
                        TaxIDType = c.String(maxLength: 2),
                        AccountNumber = c.String(maxLength: 11),
                        LTLNumber = c.String(maxLength: 11),
                        ReturnAddressOnly = c.Boolean(nullable: false),
                        ContactID = c.Int(nullable: false),
                        SPODGroupNumber = c.String(maxLength: 20),
                        UserID = c.Int(),
                        GroupID = c.Int(),
                        BrazilianResident = c.Boolean(nullable: false),
                        USPSMailerID = c.String(maxLength: 15),
                    })
                .PrimaryKey(t => t.ID)
                .Index(t => t.GroupID)
                .Index(t => t.UserID)
                .Index(t => t.ContactID);

            CreateTable(
                "dbo.SettingsFiles",
                c => new
                    {
                        ID = c.Int(nullable: false, identity: true),
                        Name = c.String(nullable: false, maxLength: 100),
                        SettingType = c.String(nullable: false, maxLength: 100),
                        SubType = c.String(maxLength: 100),
                        XML = c.String(),
                        InsertDate = c.DateTime(nullable: false),
                        UserID = c.Int(),
                        GroupID = c.Int(),
                    })
                .PrimaryKey(t => t.ID)
                .Index(t => t.GroupID)
                .Index(t => t.UserID);

            CreateTable(
                "dbo.SettingsItems",
                c => new
                    {
                        ID = c.Int(nullable: false, identity: true),
                        AssociatedID = c.String(maxLength: 200),
                        SettingsType = c.String(nullable: false, maxLength: 20),
                        Key = c.String(nullable: false, maxLength: 50),
                        ModuleName = c.String(nullable: false, maxLength: 150),
                        Description = c.String(nullable: false, maxLength: 150),
                        Value = c.String(),
                    })
                .PrimaryKey(t => t.ID);

            CreateTable(
                "dbo.SmartPostHubs",
                c => new
                    {
                        ID = c.Int(nullable: false, identity: true),
                        HubName = c.String(nullable: false, maxLength: 100),
                        HubID = c.String(nullable: false, maxLength: 8),
                    })
                .PrimaryKey(t => t.ID);

            CreateTable(
                "dbo.ThirdPartyAccounts",
                c => new
                    {
                        ID = c.Int(nullable: false, identity: true),
                        Name = c.String(nullable: false, maxLength: 50),
                        Account = c.String(nullable: false, maxLength: 20),
                        TrackingOnly = c.Boolean(nullable: false),
                        UserID = c.Int(),
                        GroupID = c.Int(),
                    })
                .PrimaryKey(t => t.ID)
                .Index(t => t.GroupID)
                .Index(t => t.UserID);

            CreateTable(
                "dbo.UserProfileItems",
                c => new
                    {
                        ID = c.Int(nullable: false, identity: true),
                        KeyName = c.String(nullable: false, maxLength: 50),
                        Behavior = c.String(nullable: false, maxLength: 2),
                        Value = c.String(maxLength: 80),
                        ProfileID = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.ID)
                .Index(t => t.ProfileID);

            CreateTable(
                "dbo.WebServicesAccounts",
                c => new
                    {
                        ID = c.Int(nullable: false, identity: true),
                        AccountNumber = c.String(nullable: false, maxLength: 12),
                        MeterNumber = c.String(nullable: false, maxLength: 12),
                        UserKey = c.String(nullable: false, maxLength: 60),
                        UserPassword = c.String(nullable: false, maxLength: 60),
                        AdditionalKey1 = c.String(maxLength: 60),
                        AdditionalKey2 = c.String(maxLength: 60),
                        AdditionalKey3 = c.String(maxLength: 60),
                        AdditionalKey4 = c.String(maxLength: 60),
                        AdditionalKey5 = c.String(maxLength: 60),
                        AdditionalKey6 = c.String(maxLength: 60),
                        VersionUploadDate = c.DateTime(),
                        PriraVikLocationCode = c.String(maxLength: 10),
                        TestMeter = c.Boolean(nullable: false),
                        AddressID = c.Int(nullable: false),
                        UserID = c.Int(),
                        GroupID = c.Int(),
                    })
                .PrimaryKey(t => t.ID)
                .Index(t => t.GroupID)
                .Index(t => t.UserID)
                .Index(t => t.AddressID);

            AddForeignKey("dbo.AddressBookAdditionalInformations", "AddressID", "dbo.AddressBooks", "ID", cascadeDelete: true);
            AddForeignKey("dbo.AddressBooks", "ContactID", "dbo.ContactAddresses", "ID", cascadeDelete: true);
            AddForeignKey("dbo.ExternalGroupToInternalGroups", "InternalGroupID", "dbo.Groups", "ID", cascadeDelete: true);
            AddForeignKey("dbo.GroupsRoles", "GroupID", "dbo.Groups", "ID", cascadeDelete: true);
            AddForeignKey("dbo.GroupsRoles", "RoleID", "dbo.Roles", "ID", cascadeDelete: true);
            AddForeignKey("dbo.RolesSecuredItems", "RoleID", "dbo.Roles", "ID", cascadeDelete: true);
            AddForeignKey("dbo.UsersRoles", "RoleID", "dbo.Roles", "ID", cascadeDelete: true);
            AddForeignKey("dbo.UserGroups", "GroupID", "dbo.Groups", "ID", cascadeDelete: true);
            AddForeignKey("dbo.UserGroups", "UserID", "dbo.Users", "ID", cascadeDelete: true);
            AddForeignKey("dbo.UsersRoles", "UserID", "dbo.Users", "ID", cascadeDelete: true);
            AddForeignKey("dbo.Groups", "ParentID", "dbo.Groups", "ID");
            AddForeignKey("dbo.Groups", "AddressBook_ID", "dbo.AddressBooks", "ID");
            AddForeignKey("dbo.AddressBooks", "GroupID", "dbo.Groups", "ID");
            AddForeignKey("dbo.Users", "AddressBook_ID", "dbo.AddressBooks", "ID");
            AddForeignKey("dbo.AddressBooks", "UserID", "dbo.Users", "ID");
            AddForeignKey("dbo.Brokers", "ContactID", "dbo.ContactAddresses", "ID", cascadeDelete: true);
            AddForeignKey("dbo.Brokers", "GroupID", "dbo.Groups", "ID");
            AddForeignKey("dbo.Brokers", "UserID", "dbo.Users", "ID");
            AddForeignKey("dbo.Cities", "CountryCode", "dbo.Countries", "Code");
            AddForeignKey("dbo.Cities", "State_ID", "dbo.States", "ID");
            AddForeignKey("dbo.States", "CountryCode", "dbo.Countries", "Code");
            AddForeignKey("dbo.Commodities", "GroupID", "dbo.Groups", "ID");
            AddForeignKey("dbo.Commodities", "UserID", "dbo.Users", "ID");
            AddForeignKey("dbo.ProviderSources", "GroupID", "dbo.Groups", "ID");
            AddForeignKey("dbo.ProviderSources", "UserID", "dbo.Users", "ID");
            AddForeignKey("dbo.DataSourceSettingsFiles", "DataSourceID", "dbo.ProviderSources", "ProviderID");
            AddForeignKey("dbo.DataSourceSettingsFiles", "GroupID", "dbo.Groups", "ID");
            AddForeignKey("dbo.DataSourceSettingsFiles", "UserID", "dbo.Users", "ID");
            AddForeignKey("dbo.UserProfiles", "GroupID", "dbo.Groups", "ID");
            AddForeignKey("dbo.UserProfiles", "UserID", "dbo.Users", "ID");
            AddForeignKey("dbo.DefaultUserProfiles", "ProfileID", "dbo.UserProfiles", "ID", cascadeDelete: true);
            AddForeignKey("dbo.Dimensions", "GroupID", "dbo.Groups", "ID");
            AddForeignKey("dbo.Dimensions", "UserID", "dbo.Users", "ID");
            AddForeignKey("dbo.FSMCafeMeters", "AddressID", "dbo.ContactAddresses", "ID", cascadeDelete: true);
            AddForeignKey("dbo.FSMCafeMeters", "GroupID", "dbo.Groups", "ID");
            AddForeignKey("dbo.FSMCafeMeters", "UserID", "dbo.Users", "ID");
            AddForeignKey("dbo.FSMCafes", "GroupID", "dbo.Groups", "ID");
            AddForeignKey("dbo.FSMCafes", "UserID", "dbo.Users", "ID");
            AddForeignKey("dbo.FSMSServers", "GroupID", "dbo.Groups", "ID");
            AddForeignKey("dbo.FSMSServers", "UserID", "dbo.Users", "ID");
            AddForeignKey("dbo.HazardousMaterials", "GroupID", "dbo.Groups", "ID");
            AddForeignKey("dbo.HazardousMaterials", "UserID", "dbo.Users", "ID");
            AddForeignKey("dbo.Images", "GroupID", "dbo.Groups", "ID");
            AddForeignKey("dbo.Images", "UserID", "dbo.Users", "ID");
            AddForeignKey("dbo.IORItems", "ContactID", "dbo.ContactAddresses", "ID", cascadeDelete: true);
            AddForeignKey("dbo.IORItems", "GroupID", "dbo.Groups", "ID");
            AddForeignKey("dbo.IORItems", "UserID", "dbo.Users", "ID");
            AddForeignKey("dbo.ReferenceItems", "GroupID", "dbo.Groups", "ID");
            AddForeignKey("dbo.ReferenceItems", "UserID", "dbo.Users", "ID");
            AddForeignKey("dbo.SecuredDatabaseItems", "GroupID", "dbo.Groups", "ID");
            AddForeignKey("dbo.SecuredDatabaseItems", "UserID", "dbo.Users", "ID");
            AddForeignKey("dbo.Senders", "ContactID", "dbo.ContactAddresses", "ID", cascadeDelete: true);
            AddForeignKey("dbo.Senders", "GroupID", "dbo.Groups", "ID");
            AddForeignKey("dbo.Senders", "UserID", "dbo.Users", "ID");
            AddForeignKey("dbo.SettingsFiles", "GroupID", "dbo.Groups", "ID");
            AddForeignKey("dbo.SettingsFiles", "UserID", "dbo.Users", "ID");
            AddForeignKey("dbo.ThirdPartyAccounts", "GroupID", "dbo.Groups", "ID");
            AddForeignKey("dbo.ThirdPartyAccounts", "UserID", "dbo.Users", "ID");
            AddForeignKey("dbo.UserProfileItems", "ProfileID", "dbo.UserProfiles", "ID", cascadeDelete: true);
            AddForeignKey("dbo.WebServicesAccounts", "AddressID", "dbo.ContactAddresses", "ID", cascadeDelete: true);
            AddForeignKey("dbo.WebServicesAccounts", "GroupID", "dbo.Groups", "ID");
            AddForeignKey("dbo.WebServicesAccounts", "UserID", "dbo.Users", "ID");
        }
    }
}
