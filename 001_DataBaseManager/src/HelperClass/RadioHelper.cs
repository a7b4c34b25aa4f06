using System.Collections.Generic;
using System.Threading.Tasks;

namespace DataBaseManager.HelperClass
{
   /// <summary>
   /// Stores the radio's song list in the local folder under a fixed key, as TracksHelper does
   /// for the play queue.
   /// </summary>
   public class RadioHelper
    {
       private const string TableName = "dbRadioHelper";

       #region GetAllList async
       /// <summary>
       /// GetAllList async
       /// </summary>
       /// <returns></returns>

       public async Task<List<string>> GetAllList()
       {
           try
           {
               // A missing key, a null value or a load failure all yield an empty list, never
               // null.
               List<string> item = await new SettingHelper<List<string>>().LoadAsync(TableName);

               if (item != null)
               {
                   return item;
               }
           }
           catch
           {
           }
           return new List<string>();

       }
       #endregion

       /// <summary>
       /// Replaces the radio's song list.
       /// </summary>
       public Task SaveList(List<string> tracks)
       {
           return new SettingHelper<List<string>>().SaveAsync(TableName, tracks);
       }
    }
}
