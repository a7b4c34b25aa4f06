using System;
using System.IO;
using System.Threading.Tasks;
using Xunit;

// The phone code keeps its settings in statics (ApiUtility, ApplicationData), so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace JalleVik.Tests
{
    static class TestSupport
    {
        /// <summary>Points the app's local data at a new empty folder, as on a fresh install.</summary>
        public static string FreshAppData()
        {
            var root = Path.Combine(Path.GetTempPath(), "jallevik-tests", Guid.NewGuid().ToString("N"));
            Windows.Storage.ApplicationData.LocalRoot = root;
            return root;
        }

        /// <summary>Waits for the work of an async void method of the phone code.</summary>
        public static Task<bool> Eventually(Func<bool> condition, int milliseconds = 5000)
        {
            return Eventually(() => Task.FromResult(condition()), milliseconds);
        }

        public static async Task<bool> Eventually(Func<Task<bool>> condition, int milliseconds = 5000)
        {
            for (var waited = 0; waited < milliseconds; waited += 20)
            {
                if (await condition()) return true;
                await Task.Delay(20);
            }
            return await condition();
        }
    }
}
