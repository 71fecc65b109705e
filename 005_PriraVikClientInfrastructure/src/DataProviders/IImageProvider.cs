/*
 * Contract for image items stored per user, per group or globally.
 */
using System.Collections.Generic;
using PriraVik.BusinessObjects;


namespace PriraVik.Client.Infrastructure.DataProviders
{
    public interface IImageProvider
    {
         void Delete(int id);
        void Delete(int? User, int? Group, bool Global);
        ImageItem Get(int id);

        List<ImageItem> Get(int? User, List<int> Groups, bool returnGlobals);

        /// <summary>
        /// Same scoped read as the overload above, narrowed further to one ImageTypes value.
        /// </summary>
        List<ImageItem> Get(int? User, List<int> Groups, bool returnGlobals, ImageTypes imageType);
       
        int Insert(ImageItem com, int? user, int? group);

        void Update(ImageItem com);

    }
}
