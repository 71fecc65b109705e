/*
 * Audience a message is sent to: one user, a group, everyone, or a machine.
 */
namespace PriraVik.Client.Infrastructure.MessageCenter
{
   public enum MessageTarget
    {
        User,
        Group,
       Global,
       Machine,
    }
}
