using System;
using PriraVik.BusinessObjects;

namespace PriraVik.Client.Infrastructure.Services
{
    /// <summary>
    /// Scale Service Event Arguments. 
    /// Weight = The scale result is stored in the property as the ScaleService contract states
    /// Weight = -1 means that the true weight could not be read. 
    /// </summary>
    public class ScaleEventArgs : EventArgs
    {
        public ScaleResults Results { get; set; }

        public ScaleEventArgs()
        {
            // Starts in an error state so that if no handler fills in a result the caller still
            // gets an error, not a false success.
            Results = new ScaleResults();
            Results.Error = true;
            Results.Message = "Scale has not been read.";
        }
    }

    /// <summary>
    /// This is the primary scale service for the client to use. It provides an abstract interface
    /// to the specific scale being used. It allows the connected scale to be changed without
    /// requiring any changes to the modules.
    /// </summary>
    public class ScaleService : IScaleService
    {
        public event ScaleReadEvent ReadScaleEvent; 

        /// <summary>
        /// Reads the scale and reports back the results.
        /// </summary>
        /// <returns>Result of the scale reading event. If the weight cannot be read the Weight=-1</returns>
        public ScaleResults ReadScale()
        {
            // -1 is the weight that means no true reading; it is returned whenever the read
            // throws.
            int ScalesResponse = -1;
            try
            {
                //Create the event arguments and initialize the error message indicating
                //that the the scale has not been sucessfully read.
                ScaleEventArgs args = new ScaleEventArgs();

                // Throws if nothing is subscribed; the catch below turns that, and any handler
                // failure, into an error result.
                ReadScaleEvent(args);
                return args.Results;
            }
            catch (Exception e)
            {
                ScaleResults results = new ScaleResults();
                results.Error = true;
                results.Weight = ScalesResponse;
                // A fresh Dimensions object so callers can read it without a null check even on
                // failure.
                results.Dimensions = new Dimensions();
                results.DimensionsRead = false;
                results.Message = e.Message;
                return results;
            }
            
        }
    }
}
