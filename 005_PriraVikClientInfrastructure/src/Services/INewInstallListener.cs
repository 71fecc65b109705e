// What the new-install wizards (018, 085) register and resolve at
// start, so that their listener subscribes to NewInstallEvent; nothing calls a member of it.
namespace PriraVik.Client.Infrastructure.Services
{
    public interface INewInstallListener
    {
    }
}
