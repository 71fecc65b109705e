/*
 * Holds the serializable per-job settings for the rate batch job: which batches to run with their
 * input files, and whether status is uploaded to Factor. A new instance starts with no batches and
 * upload switched on. ToolboxServiceInstalled reports whether this code runs inside the toolbox
 * service executable.
 */
using PriraVik.Client.Infrastructure.ServiceJobs;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PriraVik.Desktop.RateValidation.TaaSJob
{
    [Serializable]
    public class RVASettings 
    {

        #region Extensibility

        public List<BatchToRun> BatchesToRun { get; set; }

        public RVASettings()
            : base()
        {
            
            BatchesToRun = new List<BatchToRun>();
            // Upload stays on unless the stored settings turn it off.
            FactorUpload = true;
        }

        #endregion

        public bool FactorUpload { get; set; }
    }

    [Serializable]
    public class BatchToRun
    {
        /// <summary>
        /// Matched against the batch-mapping keys collected in RateJob.GetBatch.
        /// </summary>
        public int ID { get; set; }
        public string FileName { get; set; }

    }

   
    #region TOOLBOX TAAS

    /// <summary>
    /// Running as a TaaS
    /// </summary>
    
    public class ToolboxServiceInstalled
    {
        public static bool IsService
        {
            get
            {
                var location = System.Reflection.Assembly.GetExecutingAssembly().Location;
                // Case-sensitive substring test on the path of the assembly that holds this code.
                if (location.Contains("ToolboxService.exe"))
                {
                    return true;
                }
                else
                {
                    return false;
                }
                
            }
        }
    }
    #endregion
}
