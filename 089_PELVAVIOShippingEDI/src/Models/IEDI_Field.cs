/*
 * Declares one field's position (Start, Stop, Length), formatting flags, record kind and value as
 * read-write properties; it has no logic, so keeping Start, Stop and Length consistent is up to
 * implementers.
 */
namespace PELVAVIO.Shipping.EDI.Models
{
    public interface IEDI_Field
    {
        string FieldComment { get; set; }

        FieldRequirement FieldRequirement { get; set; }

        bool FillZero { get; set; }

        bool IsImpliedDecimal { get; set; }

        LineNumberType LineNumberType { get; set; }

        Padding PadType { get; set; }

        string PELVAVIOFieldName { get; set; }

        bool Validated { get; set; }

        int Length { get; set; }

        int Start { get; set; }

        int Stop { get; set; }

        int FieldNumber { get; set; }

        string FieldValue { get; set; }
    }
}
