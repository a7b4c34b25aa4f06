/*
 * Looks up localized UI strings by key from the "Resources" map of the current view, and holds a
 * few fixed English messages as constants.
 */
using System;
using System.Text;


using JalleVik.Api.ApiHelper;
using JalleVik.Api.DataClass;
using JalleVik.Utility;
using Windows.ApplicationModel.Resources;

using Windows.Networking.Connectivity;


namespace JalleVik.Api
{
    public class ResourcesStrings
    {
        readonly Windows.ApplicationModel.Resources.ResourceLoader resourceLoader;

        public ResourcesStrings()
        {
            // The loader is bound to the view active at construction; DropdownData creates a new
            // instance on every call rather than sharing one.
            resourceLoader = Windows.ApplicationModel.Resources.ResourceLoader.GetForCurrentView("Resources");
        }


        public const String status_init_error = "Please enter tag values";
        public const String network_nt_avail = "Network not available";
        public const String no_expert_review = "No Road Test/ Expert Review Available";
        public const String no_review = "No Review Available";

        public string Resource(string key)
        {
            // Null or empty keys return an empty string without calling the loader.
            if (string.IsNullOrEmpty(key))
                return string.Empty;
            return resourceLoader.GetString(key);
        }

    }
}
