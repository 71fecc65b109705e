namespace PriraVik.Desktop.Link.CSharpActions
{
}
