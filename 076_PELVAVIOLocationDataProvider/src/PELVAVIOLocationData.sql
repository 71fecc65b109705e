-- The location database (PELVAVIOLocationData.sdf), in its plainest form: the tables and columns
-- that dataSetProviderCE reads, with a few rows. PELVAVIOLocationData.sdf beside this script is
-- made from it (SQLite, which the SQL Server Compact stand-in opens).
CREATE TABLE LoadInformation (LoadDateTime DATETIME NOT NULL);
CREATE TABLE Countries (Code NVARCHAR(2) PRIMARY KEY, Name NVARCHAR(100) NOT NULL, PostalAware BIT NOT NULL);
CREATE TABLE CountriesAvailable (CountryCode NVARCHAR(2) PRIMARY KEY, CountryName NVARCHAR(100) NOT NULL, CurrencyAbbrev NVARCHAR(3), CurrencyName NVARCHAR(100), PostalAware BIT NOT NULL);
CREATE TABLE PostalMasks (CountryCode NVARCHAR(2) NOT NULL, PostalMask NVARCHAR(20) NOT NULL);
CREATE TABLE StatesAvailable (StateCode NVARCHAR(10) NOT NULL, StateName NVARCHAR(100) NOT NULL, CountryCode NVARCHAR(2) NOT NULL);
CREATE TABLE Currencies (CountryCode NVARCHAR(2) NOT NULL, CountryName NVARCHAR(100) NOT NULL, CcyNm NVARCHAR(100) NOT NULL, Ccy NVARCHAR(3) NOT NULL, CcyNbr NVARCHAR(3) NOT NULL, CcyMnrUnts NVARCHAR(2) NOT NULL, IsFund NVARCHAR(5) NOT NULL);
CREATE TABLE Cities (ID INT NOT NULL, CountryCode NVARCHAR(2) NOT NULL, PostalCodeStart NVARCHAR(20) NOT NULL, PostalCodeEnd NVARCHAR(20) NOT NULL, Name NVARCHAR(100) NOT NULL, CountryMask NVARCHAR(20) NOT NULL, StateProvinceCode NVARCHAR(10), StateProvinceName NVARCHAR(100), PRIMARY KEY (ID, CountryCode));
CREATE TABLE Routing (CityID INT NOT NULL, CountryCode NVARCHAR(2) NOT NULL, IntOriginDepotAlpha NVARCHAR(10), IntOriginDepotNumeric INT, IntDestinationDepotAlpha NVARCHAR(10), IntDestinationDepotNumeric INT, DomOriginDepotAlpha NVARCHAR(10), DomOriginDepotNumeric INT, DomDestinationDepotAlpha NVARCHAR(10), DomDestinationDepotNumeric INT, Zone NVARCHAR(10), Cluster NVARCHAR(10));

INSERT INTO LoadInformation VALUES ('2020-01-01 00:00:00');
INSERT INTO Countries VALUES ('DE', 'Germany', 1), ('GB', 'United Kingdom', 1), ('US', 'United States', 1);
INSERT INTO CountriesAvailable VALUES ('DE', 'Germany', 'EUR', 'Euro', 1), ('GB', 'United Kingdom', 'GBP', 'Pound Sterling', 1), ('US', 'United States', 'USD', 'US Dollar', 1);
INSERT INTO PostalMasks VALUES ('DE', 'NNNNN'), ('US', 'NNNNN');
INSERT INTO StatesAvailable VALUES ('BE', 'Berlin', 'DE'), ('CA', 'California', 'US'), ('NY', 'New York', 'US');
INSERT INTO Currencies VALUES ('DE', 'Germany', 'Euro', 'EUR', '978', '2', 'False'), ('GB', 'United Kingdom', 'Pound Sterling', 'GBP', '826', '2', 'False'), ('US', 'United States', 'US Dollar', 'USD', '840', '2', 'False');
INSERT INTO Cities VALUES (1, 'US', '10001', '10001', 'New York', 'NNNNN', 'NY', 'New York'), (2, 'US', '90001', '90099', 'Los Angeles', 'NNNNN', 'CA', 'California'), (1, 'DE', '10115', '10179', 'Berlin', 'NNNNN', 'BE', 'Berlin');
INSERT INTO Routing VALUES (1, 'US', 'NYC', 101, 'NYC', 102, 'NYC', 103, 'NYC', 104, 'Z1', 'C1');
