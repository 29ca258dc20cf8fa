using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;

/// <summary>
/// Recalculates schedules in the background, each schedule on its own worker, and hands the
/// results to OnProcess on the thread that started the job, as a BackgroundWorker hands over its
/// completion.
/// </summary>
internal abstract class BackgroundTaskBase
{
    /// <summary>
    /// The jobs started and not yet completed; the main window waits for zero before closing.
    /// </summary>
    public static int InstanceCount;

    private object results;

    protected abstract void OnProcess(List<ScheduleControl> schedules);

    public void ProcessBatch(List<ScheduleControl> schedules)
    {
        List<ScheduleControl> copy = new List<ScheduleControl>(schedules);
        foreach (ScheduleControl schedule in copy)
        {
            schedule.SetBusy(true);
        }
        AsyncOperation operation = AsyncOperationManager.CreateOperation(null);
        new Thread(delegate ()
        {
            results = Regenerate(copy);
            operation.PostOperationCompleted(delegate { OnProcess(copy); }, null);
        }) { IsBackground = true }.Start();
    }

    public void ProcessSingle(ScheduleControl schedule)
    {
        ProcessBatch(new List<ScheduleControl> { schedule });
    }

    /// <summary>
    /// The job's results, one RecordEntry a schedule: whether it succeeded, the schedule, and its
    /// description.
    /// </summary>
    protected object ProcessParallel(List<ScheduleControl> schedules)
    {
        return results;
    }

    /// <summary>
    /// Regenerates every schedule against the others, on the job's thread.
    /// </summary>
    private static RecordEntry[] Regenerate(List<ScheduleControl> schedules)
    {
        ScheduleControl[] all = schedules.ToArray();
        RecordEntry[] entries = new RecordEntry[all.Length];
        Parallel.For(0, all.Length, delegate (int i)
        {
            bool ok = all[i].GenerateSchedule(all);
            entries[i] = new RecordEntry(ok, all[i], all[i].BuildSummary());
        });
        return entries;
    }

    /// <summary>
    /// Frees the schedules for editing and saving again.
    /// </summary>
    protected void ApplyResults(RecordEntry[] entries)
    {
        foreach (RecordEntry entry in entries)
        {
            entry.Record.SetBusy(false);
        }
    }
}

internal delegate void JobCompletedHandler(BackgroundTaskBase task, RecordGroup result);
