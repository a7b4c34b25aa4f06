/*
 * Builds the option rows for settings pickers: music quality for streaming or download, regional
 * content languages, API environment and app language. Each row is a DropdownData with display
 * text looked up through ResourcesStrings, a subtitle, a value code, a selected flag, a disabled
 * flag and a text colour. The list builders return fresh lists with the current choice marked, and
 * the item builders return a single selected row for showing a stored choice. Only IsSelected
 * raises a change notification through ModelBase, so a bound view sees later changes to that flag
 * but not to the other properties.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Windows.UI;

using JalleVik.Api.ApiHelper;
namespace JalleVik.Api.MethodClass
{
    public class DropdownData:ModelBase
    {

        /// <summary>
        /// Rows default to black text; the regional list overrides this with grey for its fixed
        /// entries.
        /// </summary>
        private string _textColor = "#000000";
        public DropdownData()
        {

        }

        public string DisplayText { get; set; }
        public string DisplaySubText { get; set; }
        public string ValueData { get; set; }

        bool _isSelected;
        /// <summary>
        /// The setter raises a notification even when the value is unchanged, so a bound list
        /// reflects selection toggles made after it is shown.
        /// </summary>
        public bool IsSelected { get
        {
            return _isSelected;
        }
            set { _isSelected = value;RaisePropertyChanged("IsSelected"); }
        }       
        /// <summary>
        /// Plain auto-property: changing it after binding raises no notification.
        /// </summary>
        public bool IsDisabled { get; set; }

        public string TextColor
        {
            get { return _textColor; }
            set { _textColor = value; }
        }

        /// <summary>
        /// Streaming lists add the "a" (network-based) option first; every list then has hd, h, m, l
        /// in falling bitrate.
        /// </summary>
        public List<DropdownData> GetMusicQualityList(DownloadType dt,string selectedItem)
        {
            List<DropdownData> lstMusicQuality = new List<DropdownData>();
            ResourcesStrings strings = new ResourcesStrings();
            if (dt == DownloadType.Streaming)
            {
                lstMusicQuality.Add(new DropdownData { DisplaySubText = "Based on network speed", DisplayText = strings.Resource("MQa"), ValueData = "a", IsSelected = false });
            }
            lstMusicQuality.Add(new DropdownData { DisplaySubText="320/256 kbps",DisplayText = strings.Resource("MQhd"), ValueData = "hd", IsSelected = false });
            lstMusicQuality.Add(new DropdownData { DisplaySubText = "128 kbps", DisplayText = strings.Resource("MQh"), ValueData = "h", IsSelected = false });
            lstMusicQuality.Add(new DropdownData { DisplaySubText = "64 kbps", DisplayText = strings.Resource("MQm"), ValueData = "m", IsSelected = false });
            lstMusicQuality.Add(new DropdownData { DisplaySubText = "32 kbps", DisplayText = strings.Resource("MQl"), ValueData = "l", IsSelected = false });
        

            // selectedItem must match a listed ValueData: an unknown value, or "a" when not
            // streaming, makes Find return null and the assignment throws.
            if (!string.IsNullOrEmpty(selectedItem))
            {
                lstMusicQuality.Find(x => x.ValueData == selectedItem).IsSelected = true;
            }
            else
            {
                // With nothing chosen the default is "a" for streaming and "hd" otherwise.
                if (dt == DownloadType.Streaming)
                    lstMusicQuality.Find(x => x.ValueData == "a").IsSelected = true;
                else
                    lstMusicQuality.Find(x => x.ValueData == "hd").IsSelected = true;
            }

            return lstMusicQuality;
        }

        /// <summary>
        /// Returns one selected entry for the stored value; an unrecognised or empty value falls
        /// back to "a" for streaming and "h" otherwise, which differs from the list default of "hd".
        /// </summary>
        public DropdownData GetMusicQualityItem(string selectedItem, DownloadType dt)
        {
            // This first instance is always replaced, because every switch branch, default
            // included, assigns a new row.
            DropdownData dd = new DropdownData();

            ResourcesStrings strings = new ResourcesStrings();
            // Matching is exact and case-sensitive, and a null selectedItem also lands in default.
            // For example, "HD" with a download type yields the "h" row, not the "hd" row.
            switch (selectedItem)
            {
                case "a":
                    {
                        dd = new DropdownData { DisplaySubText = "Based on network speed", DisplayText = strings.Resource("MQa"), ValueData = "a", IsSelected = true };
                    }
                    break;
                case "hd":
                    {
                        dd = new DropdownData { DisplaySubText = "320/256 kbps", DisplayText = strings.Resource("MQhd"), ValueData = "hd", IsSelected = true };
                    }
                    break;
                case "h":
                    {
                        dd = new DropdownData { DisplaySubText = "128 kbps", DisplayText = strings.Resource("MQh"), ValueData = "h", IsSelected = true };
                    }
                    break;
                case "m":
                    {
                        dd = new DropdownData { DisplaySubText = "64 kbps", DisplayText = strings.Resource("MQm"), ValueData = "m", IsSelected = true };
                    }
                    break;
                case "l":
                    {
                        dd = new DropdownData { DisplaySubText = "32 kbps", DisplayText = strings.Resource("MQl"), ValueData = "l", IsSelected = true };
                    }
                    break;
                default:
                    {
                        if (dt == DownloadType.Streaming)
                        {
                            dd = new DropdownData { DisplaySubText = "Based on network speed", DisplayText = strings.Resource("MQa"), ValueData = "a", IsSelected = true };
                        }
                        else
                        {
                            dd = new DropdownData { DisplaySubText = "128 kbps", DisplayText = strings.Resource("MQh"), ValueData = "h", IsSelected = true };
                        }
                    }
                    break;
            }

            return dd;
        }

        /// <summary>
        /// English and Hindi always come first, selected, enabled and grey; every other code in
        /// ContentLang follows as a disabled, unselected black row. The caller's ContentLang list
        /// is changed in place and loses its en and hi entries, and a null ContentLang throws.
        /// </summary>
        public List<DropdownData> GetRegionalMusicList(List<string> SelectedContentLangs, List<string> ContentLang)
        {
            List<DropdownData> lstMusicQuality = new List<DropdownData>();
            ResourcesStrings strings = new ResourcesStrings();

            lstMusicQuality.Add(new DropdownData { IsDisabled = false, DisplaySubText = "", DisplayText = strings.Resource("RLen"), ValueData = "en", IsSelected = true, TextColor = "#D8D8D8" });
            lstMusicQuality.Add(new DropdownData { IsDisabled = false, DisplaySubText = "", DisplayText = strings.Resource("RLhi"), ValueData = "hi", IsSelected = true, TextColor = "#D8D8D8" });

            // Remove drops only the first match, so a list holding "en" twice would still add one
            // disabled English row below the fixed one.
            ContentLang.Remove("en");
            ContentLang.Remove("hi");

            // Each display text comes from the resource key "RL" plus the code; for example, "ta"
            // is looked up as "RLta".
            foreach (var str in ContentLang)
            {
                lstMusicQuality.Add(new DropdownData { IsDisabled = true, DisplaySubText = "", DisplayText = strings.Resource("RL" + str), ValueData = str, IsSelected = false, TextColor="#000000"});
            }

            // A selection is applied only when exactly one language is chosen and it appears in
            // the list. With two or more chosen, or with an unknown code, nothing beyond en and hi
            // is marked. Choosing en or hi changes nothing, because those rows are already
            // selected.
            if (SelectedContentLangs != null && SelectedContentLangs.Count==1 && lstMusicQuality.Find(x => x.ValueData == SelectedContentLangs.FirstOrDefault()) != null)
            {
                lstMusicQuality.Find(x => x.ValueData == SelectedContentLangs.FirstOrDefault()).IsSelected = true;                
            }

            return lstMusicQuality;
        }

        /// <summary>
        /// An empty or null code gives a "None" row with an empty value; any other code is looked
        /// up as "RL" plus the code, without checking that the code is known.
        /// </summary>
        public DropdownData GetRegionalMusicItem(string ContentLang)
        {                       
            if (string.IsNullOrEmpty(ContentLang))
            {
                return new DropdownData { DisplaySubText = "", DisplayText = "None", ValueData = "", IsSelected = true,TextColor="#000000" };
            }
            else
            {
                ResourcesStrings strings = new ResourcesStrings();
                return new DropdownData { DisplaySubText = "", DisplayText = strings.Resource("RL" + ContentLang), ValueData = ContentLang, IsSelected = true ,TextColor="#000000"};
            }
        }

        /// <summary>
        /// Rows carry no ValueData, so callers must tell Production and Staging apart by
        /// DisplayText or by position, with Production always first. A null env throws at Contains,
        /// and the match is case-sensitive.
        /// </summary>
        public List<DropdownData> GetApiDevoption(string env)
        {
            var lstApiDev = new List<DropdownData>();
                        
            // A server string containing "cyvilio" marks Production as current; anything else
            // marks Staging.
            if (env.Contains("cyvilio"))
            {
                lstApiDev.Add(new DropdownData { DisplaySubText = "", DisplayText = "Production", IsSelected = true,TextColor="#000000" });
                lstApiDev.Add(new DropdownData { DisplaySubText = "", DisplayText = "Staging", IsSelected = false,TextColor="#000000" });
            }
            else
            {
                lstApiDev.Add(new DropdownData { DisplaySubText = "", DisplayText = "Production", IsSelected = false ,TextColor="#000000"});
                lstApiDev.Add(new DropdownData { DisplaySubText = "", DisplayText = "Staging", IsSelected = true,TextColor="#000000" });
            }           

            return lstApiDev;
        }

        /// <summary>
        /// Always returns English then Hindi. Only an exact "hi" selects Hindi; any other value,
        /// including null or empty, selects English.
        /// </summary>
        public List<DropdownData> GetAppLanguage(string userLang)
        {
            var lstAppLang = new List<DropdownData>();
            ResourcesStrings strings = new ResourcesStrings();

            if (userLang == "hi")
            {
                lstAppLang.Add(new DropdownData { DisplaySubText = "", DisplayText = strings.Resource("RLen"), ValueData="en",  IsSelected = false,TextColor="#000000" });
                lstAppLang.Add(new DropdownData { DisplaySubText = "", DisplayText = strings.Resource("RLhi"), ValueData="hi",IsSelected = true,TextColor="#000000" });
            }
            else
            {
                lstAppLang.Add(new DropdownData { DisplaySubText = "", DisplayText = strings.Resource("RLen"), ValueData = "en", IsSelected = true ,TextColor="#000000"});
                lstAppLang.Add(new DropdownData { DisplaySubText = "", DisplayText = strings.Resource("RLhi"), ValueData = "hi", IsSelected = false ,TextColor="#000000"});
            }
            
            return lstAppLang;
        }
    }
}
