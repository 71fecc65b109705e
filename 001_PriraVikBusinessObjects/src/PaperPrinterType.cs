namespace PriraVik.BusinessObjects
{
    public enum PaperPrinterType
    {
        Standard = 0,
        Laser = 1,
        LaserPrinter = 6,
        FormFeed = 2,
        PDF = 3,
        Letter = 4,
        Legal = 5
    }
}
