// Stand-in for the phone OS: background tasks (Windows.ApplicationModel.Background). The OS's side is
// BackgroundTaskInstance: the phone creates one for each run of a task, hands it to IBackgroundTask.Run,
// and cancels it (Cancel) when it takes the task's resources back.
using System.Threading.Tasks;

namespace Windows.ApplicationModel.Background
{
    public interface IBackgroundTask
    {
        void Run(IBackgroundTaskInstance taskInstance);
    }

    public interface IBackgroundTaskInstance
    {
        BackgroundTaskRegistration Task { get; }
        BackgroundTaskDeferral GetDeferral();
        event BackgroundTaskCanceledEventHandler Canceled;
    }

    public enum BackgroundTaskCancellationReason { Abort = 0, Terminating = 1 }

    public delegate void BackgroundTaskCanceledEventHandler(IBackgroundTaskInstance sender, BackgroundTaskCancellationReason reason);
    public delegate void BackgroundTaskCompletedEventHandler(BackgroundTaskRegistration sender, BackgroundTaskCompletedEventArgs args);

    public sealed class BackgroundTaskCompletedEventArgs { }

    public sealed class BackgroundTaskRegistration
    {
        internal BackgroundTaskRegistration(string name) { Name = name; }

        public string Name { get; private set; }

        /// <summary>Raised by the OS once the task's run has completed.</summary>
        public event BackgroundTaskCompletedEventHandler Completed;

        internal void RaiseCompleted()
        {
            var handler = Completed;
            if (handler != null) handler(this, new BackgroundTaskCompletedEventArgs());
        }
    }

    /// <summary>Keeps the task running after Run returns, until Complete is called.</summary>
    public sealed class BackgroundTaskDeferral
    {
        readonly BackgroundTaskInstance owner;
        internal BackgroundTaskDeferral(BackgroundTaskInstance owner) { this.owner = owner; }

        public void Complete() { owner.SetCompleted(); }
    }

    /// <summary>The OS's side: one run of a background task.</summary>
    public sealed class BackgroundTaskInstance : IBackgroundTaskInstance
    {
        readonly TaskCompletionSource<bool> completed = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);

        public BackgroundTaskInstance(string name)
        {
            Task = new BackgroundTaskRegistration(name);
        }

        public BackgroundTaskRegistration Task { get; private set; }
        public event BackgroundTaskCanceledEventHandler Canceled;

        public BackgroundTaskDeferral GetDeferral() { return new BackgroundTaskDeferral(this); }

        /// <summary>Done once a deferral of this run has been completed.</summary>
        public Task<bool> Completion { get { return completed.Task; } }

        /// <summary>The OS cancels the task, as when it reclaims the background audio's resources.</summary>
        public void Cancel(BackgroundTaskCancellationReason reason)
        {
            var handler = Canceled;
            if (handler != null) handler(this, reason);
        }

        internal void SetCompleted()
        {
            if (completed.TrySetResult(true))
                Task.RaiseCompleted();
        }
    }
}
