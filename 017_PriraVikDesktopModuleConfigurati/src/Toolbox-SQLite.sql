-- The Toolbox database for SQLite: the tables of the program's entity models, made from their
-- classes and migrations (SQLite has no migration generator). A new database file runs it once.
-- 006 PriraVik.Data.SQLProvider (AllEntities)
CREATE TABLE [Users] (
    [ID] INTEGER PRIMARY KEY AUTOINCREMENT NOT NULL,
    [UserName] nvarchar(50) NOT NULL,
    [UserFullName] nvarchar(200),
    [Password] nvarchar(50) NOT NULL,
    [NaCl] nvarchar(50) NOT NULL,
    [Disabled] bit NOT NULL,
    [ExternalProviderName] nvarchar(300),
    [AddressBook_ID] int,
    FOREIGN KEY ([AddressBook_ID]) REFERENCES [AddressBooks] ([ID])
);

CREATE TABLE [UserGroups] (
    [ID] INTEGER PRIMARY KEY AUTOINCREMENT NOT NULL,
    [GroupID] int NOT NULL,
    [UserID] int NOT NULL,
    FOREIGN KEY ([GroupID]) REFERENCES [Groups] ([ID]) ON DELETE CASCADE,
    FOREIGN KEY ([UserID]) REFERENCES [Users] ([ID]) ON DELETE CASCADE
);

CREATE TABLE [Groups] (
    [ID] INTEGER PRIMARY KEY AUTOINCREMENT NOT NULL,
    [GroupName] nvarchar(200) NOT NULL,
    [ParentID] int,
    [AddressBook_ID] int,
    FOREIGN KEY ([ParentID]) REFERENCES [Groups] ([ID]),
    FOREIGN KEY ([AddressBook_ID]) REFERENCES [AddressBooks] ([ID])
);

CREATE TABLE [ExternalGroupToInternalGroups] (
    [ID] INTEGER PRIMARY KEY AUTOINCREMENT NOT NULL,
    [ExternalGroupName] nvarchar(150),
    [InternalGroupID] int NOT NULL,
    FOREIGN KEY ([InternalGroupID]) REFERENCES [Groups] ([ID]) ON DELETE CASCADE
);

CREATE TABLE [GroupsRoles] (
    [ID] INTEGER PRIMARY KEY AUTOINCREMENT NOT NULL,
    [ImplementationOrder] int NOT NULL,
    [GroupID] int NOT NULL,
    [RoleID] int NOT NULL,
    FOREIGN KEY ([GroupID]) REFERENCES [Groups] ([ID]) ON DELETE CASCADE,
    FOREIGN KEY ([RoleID]) REFERENCES [Roles] ([ID]) ON DELETE CASCADE
);

CREATE TABLE [Roles] (
    [ID] INTEGER PRIMARY KEY AUTOINCREMENT NOT NULL,
    [RoleName] nvarchar(200) NOT NULL
);

CREATE TABLE [RolesSecuredItems] (
    [ID] INTEGER PRIMARY KEY AUTOINCREMENT NOT NULL,
    [KeyName] nvarchar(200) NOT NULL,
    [DefaultValue] nvarchar(200),
    [Disabled] bit NOT NULL,
    [DeniedItems] ntext,
    [IsDefaultSet] bit NOT NULL,
    [RoleID] int NOT NULL,
    FOREIGN KEY ([RoleID]) REFERENCES [Roles] ([ID]) ON DELETE CASCADE
);

CREATE TABLE [UsersRoles] (
    [ID] INTEGER PRIMARY KEY AUTOINCREMENT NOT NULL,
    [ImplementationOrder] int NOT NULL,
    [UserID] int NOT NULL,
    [RoleID] int NOT NULL,
    FOREIGN KEY ([RoleID]) REFERENCES [Roles] ([ID]) ON DELETE CASCADE,
    FOREIGN KEY ([UserID]) REFERENCES [Users] ([ID]) ON DELETE CASCADE
);

CREATE TABLE [SecuredDatabaseItems] (
    [ID] INTEGER PRIMARY KEY AUTOINCREMENT NOT NULL,
    [GroupID] int,
    [UserID] int,
    [ItemTypeID] nvarchar(40) NOT NULL,
    [ItemID] int NOT NULL,
    FOREIGN KEY ([GroupID]) REFERENCES [Groups] ([ID]),
    FOREIGN KEY ([UserID]) REFERENCES [Users] ([ID])
);

CREATE TABLE [Countries] (
    [Code] nvarchar(2) NOT NULL PRIMARY KEY,
    [Name] nvarchar(100) NOT NULL,
    [CityStateLookup] bit NOT NULL,
    [PostalCodeFormat] nvarchar(20),
    [PostalCodeLength] int
);

CREATE TABLE [Cities] (
    [ID] INTEGER PRIMARY KEY AUTOINCREMENT NOT NULL,
    [PostalCode] nvarchar(20),
    [Name] nvarchar(50) NOT NULL,
    [DefaultCity] bit NOT NULL,
    [CountryCode] nvarchar(2),
    [StateCode] nvarchar(2),
    [State_ID] int,
    FOREIGN KEY ([CountryCode]) REFERENCES [Countries] ([Code]),
    FOREIGN KEY ([State_ID]) REFERENCES [States] ([ID])
);

CREATE TABLE [States] (
    [ID] INTEGER PRIMARY KEY AUTOINCREMENT NOT NULL,
    [Code] nvarchar(2) NOT NULL,
    [Name] nvarchar(75),
    [CountryCode] nvarchar(2),
    FOREIGN KEY ([CountryCode]) REFERENCES [Countries] ([Code])
);

CREATE TABLE [SeedItems] (
    [ID] INTEGER PRIMARY KEY AUTOINCREMENT NOT NULL,
    [UpdateDate] datetime NOT NULL,
    [SeedName] nvarchar(120) NOT NULL,
    [TableName] nvarchar(120) NOT NULL
);

CREATE TABLE [ContactAddresses] (
    [ID] INTEGER PRIMARY KEY AUTOINCREMENT NOT NULL,
    [Country] nvarchar(2) NOT NULL,
    [Contact] nvarchar(40),
    [Company] nvarchar(40),
    [Address1] nvarchar(39),
    [Address2] nvarchar(39),
    [Address3] nvarchar(39),
    [Address4] nvarchar(39),
    [City] nvarchar(39),
    [State] nvarchar(2),
    [PostalCode] nvarchar(15),
    [PhoneNumber] nvarchar(25),
    [PhoneExtension] nvarchar(9),
    [EmailAddress] nvarchar(130),
    [EmailAddressLanguage] nvarchar(20),
    [EmailAddressFormat] nvarchar(10),
    [FaxNumber] nvarchar(15),
    [CellPhoneNumber] nvarchar(16),
    [Residential] bit NOT NULL
);

CREATE TABLE [AddressBooks] (
    [ID] INTEGER PRIMARY KEY AUTOINCREMENT NOT NULL,
    [AddressID] nvarchar(50) NOT NULL,
    [LocationNumber] nvarchar(10),
    [AccountNumber] nvarchar(70),
    [DutiesAndTaxesAccountNumber] nvarchar(50),
    [OtherEmailAddress1] nvarchar(130),
    [OtherEmailAddress1Language] nvarchar(20),
    [OtherEmailAddress1Format] nvarchar(10),
    [OtherEmailAddress2] nvarchar(130),
    [OtherEmailAddress2Language] nvarchar(20),
    [OtherEmailAddress2Format] nvarchar(10),
    [VerificationCompleted] bit NOT NULL,
    [ShipperRecipientRelated] bit NOT NULL,
    [TaxID] nvarchar(70),
    [TaxIDType] nvarchar(2),
    [BrokerID] nvarchar(50),
    [ContactID] int NOT NULL,
    [InjectionIndex] int,
    [PELVAVIOAccountNumber] nvarchar(70),
    [PELVAVIOAccountType] nvarchar(40),
    [PELVAVIOAddressType] nvarchar(30),
    [UserID] int,
    [GroupID] int,
    FOREIGN KEY ([ContactID]) REFERENCES [ContactAddresses] ([ID]) ON DELETE CASCADE,
    FOREIGN KEY ([GroupID]) REFERENCES [Groups] ([ID]),
    FOREIGN KEY ([UserID]) REFERENCES [Users] ([ID])
);

CREATE TABLE [AddressBookAdditionalInformations] (
    [ID] INTEGER PRIMARY KEY AUTOINCREMENT NOT NULL,
    [PreferenceType] nvarchar(90) NOT NULL,
    [Value] nvarchar(90) NOT NULL,
    [AddressID] int NOT NULL,
    FOREIGN KEY ([AddressID]) REFERENCES [AddressBooks] ([ID]) ON DELETE CASCADE
);

CREATE TABLE [ProductCodes] (
    [ID] INTEGER PRIMARY KEY AUTOINCREMENT NOT NULL,
    [Code] nvarchar(25) NOT NULL,
    [AccountNumber] nvarchar(10),
    [EmployeeID] nvarchar(10),
    [ModuleID] nvarchar(100),
    [ModuleName] nvarchar(100),
    [InsertDate] datetime NOT NULL
);

CREATE TABLE [Brokers] (
    [ID] INTEGER PRIMARY KEY AUTOINCREMENT NOT NULL,
    [BrokerName] nvarchar(20) NOT NULL,
    [PagerNumber] nvarchar(20),
    [TaxID] nvarchar(70),
    [AccountNumber] nvarchar(70),
    [InjectionIndex] int,
    [ContactID] int NOT NULL,
    [UserID] int,
    [GroupID] int,
    FOREIGN KEY ([ContactID]) REFERENCES [ContactAddresses] ([ID]) ON DELETE CASCADE,
    FOREIGN KEY ([GroupID]) REFERENCES [Groups] ([ID]),
    FOREIGN KEY ([UserID]) REFERENCES [Users] ([ID])
);

CREATE TABLE [ProviderSources] (
    [ProviderID] INTEGER PRIMARY KEY AUTOINCREMENT NOT NULL,
    [InsertDate] datetime NOT NULL,
    [DataSourceType] nvarchar(150) NOT NULL,
    [EncryptedDataSource] ntext,
    [Name] nvarchar(150) NOT NULL,
    [UniqueProviderGUID] nvarchar(45) NOT NULL,
    [UserID] int,
    [GroupID] int,
    FOREIGN KEY ([GroupID]) REFERENCES [Groups] ([ID]),
    FOREIGN KEY ([UserID]) REFERENCES [Users] ([ID])
);

CREATE TABLE [DataSourceSettingsFiles] (
    [ID] INTEGER PRIMARY KEY AUTOINCREMENT NOT NULL,
    [Name] nvarchar(100) NOT NULL,
    [SettingType] nvarchar(100) NOT NULL,
    [SubType] nvarchar(100),
    [XML] ntext,
    [InsertDate] datetime NOT NULL,
    [DataSourceID] int,
    [UserID] int,
    [GroupID] int,
    FOREIGN KEY ([DataSourceID]) REFERENCES [ProviderSources] ([ProviderID]),
    FOREIGN KEY ([GroupID]) REFERENCES [Groups] ([ID]),
    FOREIGN KEY ([UserID]) REFERENCES [Users] ([ID])
);

CREATE TABLE [SettingsFiles] (
    [ID] INTEGER PRIMARY KEY AUTOINCREMENT NOT NULL,
    [Name] nvarchar(100) NOT NULL,
    [SettingType] nvarchar(100) NOT NULL,
    [SubType] nvarchar(100),
    [XML] ntext,
    [InsertDate] datetime NOT NULL,
    [UserID] int,
    [GroupID] int,
    FOREIGN KEY ([GroupID]) REFERENCES [Groups] ([ID]),
    FOREIGN KEY ([UserID]) REFERENCES [Users] ([ID])
);

CREATE TABLE [IORItems] (
    [ID] INTEGER PRIMARY KEY AUTOINCREMENT NOT NULL,
    [BusinessCode] nvarchar(40) NOT NULL,
    [BrokerName] nvarchar(40),
    [BrokerPhoneNumber] nvarchar(15),
    [TaxID] nvarchar(70),
    [AccountNumber] nvarchar(70),
    [ThirdPartyAccountNumber] nvarchar(70),
    [ContactID] int NOT NULL,
    [InjectionIndex] int,
    [UserID] int,
    [GroupID] int,
    FOREIGN KEY ([ContactID]) REFERENCES [ContactAddresses] ([ID]) ON DELETE CASCADE,
    FOREIGN KEY ([GroupID]) REFERENCES [Groups] ([ID]),
    FOREIGN KEY ([UserID]) REFERENCES [Users] ([ID])
);

CREATE TABLE [Dimensions] (
    [ID] INTEGER PRIMARY KEY AUTOINCREMENT NOT NULL,
    [Name] nvarchar(40) NOT NULL,
    [Code] nvarchar(10),
    [Volume] float,
    [VolumeUnits] nvarchar(12),
    [Length] int NOT NULL,
    [Width] int NOT NULL,
    [Height] int NOT NULL,
    [Weight] float,
    [Amount] float,
    [Currency] nvarchar(4),
    [WeightType] nvarchar(4),
    [Units] nvarchar(2) NOT NULL,
    [UserID] int,
    [GroupID] int,
    FOREIGN KEY ([GroupID]) REFERENCES [Groups] ([ID]),
    FOREIGN KEY ([UserID]) REFERENCES [Users] ([ID])
);

CREATE TABLE [HazardousMaterials] (
    [ID] INTEGER PRIMARY KEY AUTOINCREMENT NOT NULL,
    [Name] nvarchar(25) NOT NULL,
    [UNNAType] nvarchar(2),
    [UNIdentificationNumber] nvarchar(25),
    [TechnicalName] nvarchar(255),
    [Quantity] float NOT NULL,
    [UnitOfMeasure] nvarchar(20),
    [PackingGroup] nvarchar(10),
    [HazardousClass] nvarchar(50),
    [ShippingNameOfMaterial] nvarchar(50) NOT NULL,
    [ExemptionNumber] nvarchar(255),
    [PackageQuantityAndType] nvarchar(255),
    [UserID] int,
    [GroupID] int,
    FOREIGN KEY ([GroupID]) REFERENCES [Groups] ([ID]),
    FOREIGN KEY ([UserID]) REFERENCES [Users] ([ID])
);

CREATE TABLE [Images] (
    [ID] INTEGER PRIMARY KEY AUTOINCREMENT NOT NULL,
    [Name] nvarchar(255) NOT NULL,
    [Path] nvarchar(700) NOT NULL,
    [ImageType] nvarchar(20) NOT NULL,
    [UserID] int,
    [GroupID] int,
    FOREIGN KEY ([GroupID]) REFERENCES [Groups] ([ID]),
    FOREIGN KEY ([UserID]) REFERENCES [Users] ([ID])
);

CREATE TABLE [Commodities] (
    [ID] INTEGER PRIMARY KEY AUTOINCREMENT NOT NULL,
    [Name] nvarchar(50) NOT NULL,
    [Description] nvarchar(451) NOT NULL,
    [NumberOfUnits] float NOT NULL,
    [UnitOfMeasure] ntext NOT NULL,
    [UnitValue] float NOT NULL,
    [CurrencyType] ntext NOT NULL,
    [Weight] float NOT NULL,
    [WeightType] ntext NOT NULL,
    [CountryOfManufacture] ntext NOT NULL,
    [HarmonizedCode] ntext,
    [PartNumber] nvarchar(255),
    [MarksAndNumbers] nvarchar(255),
    [SmartpostURL] nvarchar(255),
    [ExportLicenseNumber] nvarchar(20),
    [ExportLicenseExpirationDate] datetime,
    [UserID] int,
    [GroupID] int,
    FOREIGN KEY ([GroupID]) REFERENCES [Groups] ([ID]),
    FOREIGN KEY ([UserID]) REFERENCES [Users] ([ID])
);

CREATE TABLE [ReferenceItems] (
    [ID] INTEGER PRIMARY KEY AUTOINCREMENT NOT NULL,
    [ReferenceID] nvarchar(39) NOT NULL,
    [Value] nvarchar(39) NOT NULL,
    [ReferenceType] nvarchar(2) NOT NULL,
    [UserID] int,
    [GroupID] int,
    FOREIGN KEY ([GroupID]) REFERENCES [Groups] ([ID]),
    FOREIGN KEY ([UserID]) REFERENCES [Users] ([ID])
);

CREATE TABLE [Senders] (
    [ID] INTEGER PRIMARY KEY AUTOINCREMENT NOT NULL,
    [SenderName] nvarchar(50) NOT NULL,
    [TaxID] nvarchar(70),
    [TaxIDType] nvarchar(2),
    [AccountNumber] nvarchar(70),
    [LTLNumber] nvarchar(70),
    [ReturnAddressOnly] bit NOT NULL,
    [ContactID] int NOT NULL,
    [SPODGroupNumber] nvarchar(70),
    [AlternateContactID] int,
    [AlternateAddressEnabled] bit NOT NULL,
    [FSMSID] int,
    [FSMS2ID] int,
    [WebServID] int,
    [CustomXMLSettings] ntext,
    [InjectionIndex] int,
    [UserID] int,
    [GroupID] int,
    FOREIGN KEY ([ContactID]) REFERENCES [ContactAddresses] ([ID]) ON DELETE CASCADE,
    FOREIGN KEY ([AlternateContactID]) REFERENCES [ContactAddresses] ([ID]),
    FOREIGN KEY ([FSMSID]) REFERENCES [FSMSServers] ([ID]),
    FOREIGN KEY ([FSMS2ID]) REFERENCES [FSMSServers] ([ID]),
    FOREIGN KEY ([WebServID]) REFERENCES [WebServicesAccounts] ([ID]),
    FOREIGN KEY ([GroupID]) REFERENCES [Groups] ([ID]),
    FOREIGN KEY ([UserID]) REFERENCES [Users] ([ID])
);

CREATE TABLE [FSMSServers] (
    [ID] INTEGER PRIMARY KEY AUTOINCREMENT NOT NULL,
    [Name] nvarchar(50) NOT NULL,
    [Address] nvarchar(120) NOT NULL,
    [Port] int NOT NULL,
    [ServerTimeOut] int NOT NULL,
    [UserName] nvarchar(120),
    [UserPassword] nvarchar(300),
    [NetworkPollingInterval] int NOT NULL,
    [NetworkPollingType] int NOT NULL,
    [InjectionIndex] int,
    [UserID] int,
    [GroupID] int,
    FOREIGN KEY ([GroupID]) REFERENCES [Groups] ([ID]),
    FOREIGN KEY ([UserID]) REFERENCES [Users] ([ID])
);

CREATE TABLE [WebServicesAccounts] (
    [ID] INTEGER PRIMARY KEY AUTOINCREMENT NOT NULL,
    [AccountNumber] nvarchar(70) NOT NULL,
    [MeterNumber] nvarchar(70) NOT NULL,
    [UserKey] nvarchar(200) NOT NULL,
    [UserPassword] nvarchar(200) NOT NULL,
    [AdditionalKey1] nvarchar(120),
    [AdditionalKey2] nvarchar(120),
    [AdditionalKey3] nvarchar(120),
    [AdditionalKey4] nvarchar(120),
    [AdditionalKey5] nvarchar(120),
    [AdditionalKey6] nvarchar(120),
    [VersionUploadDate] datetime,
    [PriraVikLocationCode] nvarchar(10),
    [TestMeter] bit NOT NULL,
    [CustomGateway] nvarchar(500),
    [AddressID] int NOT NULL,
    [InjectionIndex] int,
    [UserID] int,
    [GroupID] int,
    FOREIGN KEY ([AddressID]) REFERENCES [ContactAddresses] ([ID]) ON DELETE CASCADE,
    FOREIGN KEY ([GroupID]) REFERENCES [Groups] ([ID]),
    FOREIGN KEY ([UserID]) REFERENCES [Users] ([ID])
);

CREATE TABLE [SettingsItems] (
    [ID] INTEGER PRIMARY KEY AUTOINCREMENT NOT NULL,
    [AssociatedID] nvarchar(200),
    [SettingsType] nvarchar(20) NOT NULL,
    [Key] nvarchar(50) NOT NULL,
    [ModuleName] nvarchar(150) NOT NULL,
    [Description] nvarchar(150) NOT NULL,
    [Value] ntext
);

CREATE TABLE [ThirdPartyAccounts] (
    [ID] INTEGER PRIMARY KEY AUTOINCREMENT NOT NULL,
    [Name] nvarchar(50) NOT NULL,
    [Account] nvarchar(70) NOT NULL,
    [TrackingOnly] bit NOT NULL,
    [ContactID] int,
    [InjectionIndex] int,
    [UserID] int,
    [GroupID] int,
    FOREIGN KEY ([ContactID]) REFERENCES [ContactAddresses] ([ID]),
    FOREIGN KEY ([GroupID]) REFERENCES [Groups] ([ID]),
    FOREIGN KEY ([UserID]) REFERENCES [Users] ([ID])
);

CREATE TABLE [FSMCafes] (
    [ID] INTEGER PRIMARY KEY AUTOINCREMENT NOT NULL,
    [Name] nvarchar(100) NOT NULL,
    [Address] nvarchar(50) NOT NULL,
    [Port] int NOT NULL,
    [UserID] int,
    [GroupID] int,
    FOREIGN KEY ([GroupID]) REFERENCES [Groups] ([ID]),
    FOREIGN KEY ([UserID]) REFERENCES [Users] ([ID])
);

CREATE TABLE [FSMCafeMeters] (
    [ID] INTEGER PRIMARY KEY AUTOINCREMENT NOT NULL,
    [AccountNumber] nvarchar(70) NOT NULL,
    [MeterNumber] nvarchar(70) NOT NULL,
    [AddressID] int NOT NULL,
    [UserID] int,
    [GroupID] int,
    FOREIGN KEY ([AddressID]) REFERENCES [ContactAddresses] ([ID]) ON DELETE CASCADE,
    FOREIGN KEY ([GroupID]) REFERENCES [Groups] ([ID]),
    FOREIGN KEY ([UserID]) REFERENCES [Users] ([ID])
);

CREATE TABLE [SmartPostHubs] (
    [ID] INTEGER PRIMARY KEY AUTOINCREMENT NOT NULL,
    [HubName] nvarchar(100) NOT NULL,
    [HubID] nvarchar(8) NOT NULL
);

CREATE TABLE [LTLItems] (
    [ID] INTEGER PRIMARY KEY AUTOINCREMENT NOT NULL,
    [InsertDate] datetime NOT NULL,
    [Name] nvarchar(40) NOT NULL,
    [Description] nvarchar(440),
    [GuaranteedServiceType] nvarchar(1),
    [HazardousMaterials] bit NOT NULL,
    [Height] int NOT NULL,
    [Width] int NOT NULL,
    [Length] int NOT NULL,
    [SizeUnits] nvarchar(1),
    [Weight] float,
    [WeightType] nvarchar(1),
    [ShipmentVolume] float,
    [VolumeUnits] nvarchar(1),
    [PackageType] nvarchar(10),
    [NMFCClass] nvarchar(10),
    [NMFCItemNumber] nvarchar(10),
    [NumberOfHandlingUnits] int,
    [NumberOfPackages] int NOT NULL,
    [UserID] int,
    [GroupID] int,
    FOREIGN KEY ([GroupID]) REFERENCES [Groups] ([ID]),
    FOREIGN KEY ([UserID]) REFERENCES [Users] ([ID])
);

CREATE TABLE [UserProfiles] (
    [ID] INTEGER PRIMARY KEY AUTOINCREMENT NOT NULL,
    [Name] nvarchar(200) NOT NULL,
    [UserID] int,
    [GroupID] int,
    FOREIGN KEY ([GroupID]) REFERENCES [Groups] ([ID]),
    FOREIGN KEY ([UserID]) REFERENCES [Users] ([ID])
);

CREATE TABLE [UserProfileItems] (
    [ID] INTEGER PRIMARY KEY AUTOINCREMENT NOT NULL,
    [KeyName] nvarchar(50) NOT NULL,
    [Behavior] nvarchar(2) NOT NULL,
    [Value] nvarchar(255),
    [ProfileID] int NOT NULL,
    FOREIGN KEY ([ProfileID]) REFERENCES [UserProfiles] ([ID]) ON DELETE CASCADE
);

CREATE TABLE [DefaultUserProfiles] (
    [ID] INTEGER PRIMARY KEY AUTOINCREMENT NOT NULL,
    [InsertDate] datetime NOT NULL,
    [UserID] nvarchar(100) NOT NULL,
    [ProfileID] int NOT NULL,
    FOREIGN KEY ([ProfileID]) REFERENCES [UserProfiles] ([ID]) ON DELETE CASCADE
);

CREATE TABLE [SenderAdditionalInformations] (
    [ID] INTEGER PRIMARY KEY AUTOINCREMENT NOT NULL,
    [InjectionIndex] int,
    [SenderID] int NOT NULL,
    [PreferenceType] nvarchar(90) NOT NULL,
    [Value] nvarchar(500) NOT NULL,
    FOREIGN KEY ([SenderID]) REFERENCES [Senders] ([ID]) ON DELETE CASCADE
);

CREATE TABLE [GlobalPersistedDataStores] (
    [ID] INTEGER PRIMARY KEY AUTOINCREMENT NOT NULL,
    [InsertDate] datetime NOT NULL,
    [Key] nvarchar(500) NOT NULL,
    [ObjectType] nvarchar(500),
    [XML] ntext,
    [MachineName] nvarchar(100)
);

CREATE TABLE [AdditionalAccounts] (
    [ID] INTEGER PRIMARY KEY AUTOINCREMENT NOT NULL,
    [BillingAddressID] int,
    [ShippingAddressID] int,
    [SenderID] int NOT NULL,
    [AccountNumber] nvarchar(70),
    [AccountType] nvarchar(15),
    [BillToAccount] bit NOT NULL,
    [InjectionIndex] int,
    [UserID] int,
    [GroupID] int,
    FOREIGN KEY ([BillingAddressID]) REFERENCES [ContactAddresses] ([ID]),
    FOREIGN KEY ([GroupID]) REFERENCES [Groups] ([ID]),
    FOREIGN KEY ([SenderID]) REFERENCES [Senders] ([ID]) ON DELETE CASCADE,
    FOREIGN KEY ([ShippingAddressID]) REFERENCES [ContactAddresses] ([ID]),
    FOREIGN KEY ([UserID]) REFERENCES [Users] ([ID])
);

CREATE TABLE [AddressGroups] (
    [ID] INTEGER PRIMARY KEY AUTOINCREMENT NOT NULL,
    [GroupName] nvarchar(60) NOT NULL,
    [GroupDescription] nvarchar(255),
    [UserID] int,
    [GroupID] int,
    FOREIGN KEY ([GroupID]) REFERENCES [Groups] ([ID]),
    FOREIGN KEY ([UserID]) REFERENCES [Users] ([ID])
);

CREATE TABLE [AddressGroupMappings] (
    [ID] INTEGER PRIMARY KEY AUTOINCREMENT NOT NULL,
    [AddressGroupID] int NOT NULL,
    [AddressBookID] int NOT NULL,
    FOREIGN KEY ([AddressBookID]) REFERENCES [AddressBooks] ([ID]) ON DELETE CASCADE,
    FOREIGN KEY ([AddressGroupID]) REFERENCES [AddressGroups] ([ID]) ON DELETE CASCADE
);

-- 105 PriraVik.EULA.SQLProvider (AllEntities)
CREATE TABLE [EULAAcceptances] (
    [ID] INTEGER PRIMARY KEY AUTOINCREMENT NOT NULL,
    [EULAID] nvarchar(50) NOT NULL,
    [EULAGroupID] nvarchar(50) NOT NULL,
    [Title] nvarchar(50) NOT NULL,
    [MachineName] nvarchar(150) NOT NULL,
    [Version] nvarchar(15) NOT NULL,
    [AcceptDate] datetime NOT NULL
);
