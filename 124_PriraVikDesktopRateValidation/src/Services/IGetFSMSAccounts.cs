/*
 * Contract that returns FSMS accounts as Sender objects and adds FSMS accounts, with a string
 * result.
 */
using System.Collections.Generic;
using PriraVik.Desktop.RateValidation.Models;
using PriraVik.BusinessObjects;
using PriraVik.Desktop.RateValidation.FACTOR;
using Microsoft.Practices.Prism.Mvvm;




namespace PriraVik.Desktop.RateValidation.Services
{
    public interface IGetFSMSAccounts
    {
        List<Sender> GetAccounts();
        string AddFSMSAccounts();
    }
}
