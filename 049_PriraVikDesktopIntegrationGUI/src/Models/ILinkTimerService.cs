/*
 * Contract to load and save a list of TimerItem entries and to register them.
 */
using System.Collections.Generic;

namespace PriraVik.Desktop.Integration.GUI.Models
{
    public interface ILinkTimerService
    {

        List<TimerItem> Load();

        void Save(List<TimerItem> k);

        void Register();
    }
}
