/*
 * String keys for logging entries. Several constant names differ from their values: for example,
 * SOURCE_PATH is "InputFile" and EXPECTED_DATA_TRANSLATION is "Translations". Stored keys must
 * therefore be matched by value, not by constant name.
 */
namespace PriraVik.Integration.Business
{
    public static class LoggingConstants
    {
        public const string INDEX = "Index";
        public const string FIELD_DESCRIPTION = "FieldDescription";
        public const string FIELD_PATH = "FieldPath";
        public const string SOURCE_PATH = "InputFile";
        public const string EXPECTED_DATA_TRANSLATION = "Translations";
        public const string READ_VALUE = "ReadValue";
        public const string TRANSLATED_VALUE = "TranslatedValue";
        public const string OBJECT_VALUE = "ObjectValue";
        public const string AFTER_CSHARP = "AfterCSharpScript";
        public const string MATCH = "Match";
        public const string OBJECT_MAPPING_ERROR = "Object Mapping Errors";
    }
}
