/*
 * Exception type for scale errors; both constructors pass the message and optional inner exception
 * to Exception.
 */
using System;

namespace PriraVik.Scale.BusinessObjects.Models
{
    public class ScaleException:Exception
    {

        #region Constructors

        public ScaleException(string Message):base(Message)
        {

        }
        public ScaleException(string Message, Exception ex):base(Message, ex)
        {

        }


        #endregion


    }
}
