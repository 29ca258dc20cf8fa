/*
 * Runs a PdfReportBase build on a BackgroundWorker and re-raises the report's start, page and
 * finish callbacks as this component's Started and Progress events, followed by Completed and
 * ResultReady when the worker ends. Each report callback becomes a ReportProgress call (0 for
 * start, the page value, 100 for finish), so subscribers are called from the worker's
 * ProgressChanged and RunWorkerCompleted handlers rather than from inside CreatePdf. Subscribers
 * attach through the Add/Remove method pairs, and Run starts at most one build at a time.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

internal sealed class AsyncRecipientWorker : Component
{
  public delegate void StartedHandler();
  public delegate void CompletedHandler();
  public delegate void ProgressHandler(AsyncRecipientWorker nazwa, int procent);

  private event StartedHandler Started;
  private event ProgressHandler Progress;
  private event CompletedHandler Completed;
  private event ErrorHandler2 ResultReady;

  private PdfReportBase pdfReport;
  private IContainer components;
  private BackgroundWorker backgroundWorker;

  public AsyncRecipientWorker(PdfReportBase context)
  {
    // InitializeWorker must run before AttachReport so that backgroundWorker exists by the time
    // any report callback calls ReportProgress.
    InitializeWorker();
    AttachReport(context);
  }

  public AsyncRecipientWorker(IContainer container, PdfReportBase context)
  {
    // Adding this component to the container lets the container dispose it along with its other
    // members.
    container.Add(this);

    InitializeWorker();
    AttachReport(context);
  }

  public void AddStartedHandler(StartedHandler handler)
  {
    Started += handler;
  }
  public void RemoveStartedHandler(StartedHandler handler)
  {
    Started -= handler;
  }
  public void AddProgressHandler(ProgressHandler handler)
  {
    Progress += handler;
  }
  public void RemoveProgressHandler(ProgressHandler handler)
  {
    Progress -= handler;
  }
  public void AddCompletedHandler(CompletedHandler handler)
  {
    Completed += handler;
  }
  public void RemoveCompletedHandler(CompletedHandler handler)
  {
    Completed -= handler;
  }
  public void AddResultHandler(ErrorHandler2 handler)
  {
    ResultReady += handler;
  }
  public void RemoveResultHandler(ErrorHandler2 handler)
  {
    ResultReady -= handler;
  }

  private void AttachReport(PdfReportBase context)
  {
    pdfReport = context;
    pdfReport.AddBuildStartedHandler(new PdfReportBase.BuildStartedHandler(NotifyStart));
    pdfReport.AddPageHandler(new PdfReportBase.PageHandler(NotifyProgress));
    pdfReport.AddBuildFinishedHandler(new PdfReportBase.BuildFinishedHandler(NotifyComplete));
  }

  public void Run(string fsieGT)
  {
    // RunWorkerAsync throws InvalidOperationException while the worker is busy, so a second call
    // during a build is ignored and its argument is dropped.
    if (backgroundWorker.IsBusy)
      return;

    // Kick off the asynchronous process
    backgroundWorker.RunWorkerAsync(fsieGT);
  }

  private void NotifyStart()
  {
    backgroundWorker.ReportProgress(0, null);
  }
  /// <summary>
  /// The report's integer is forwarded unchanged as the percentage; a value of 0 would reach
  /// subscribers as Started, not as Progress.
  /// </summary>
  private void NotifyProgress(PdfReportBase sender, int fskbiorcow)
  {
    backgroundWorker.ReportProgress(fskbiorcow, null);
  }
  private void NotifyComplete()
  {
    // 100 goes through ProgressChanged like any other value, so it raises Progress(this, 100);
    // Completed is raised separately once the worker finishes.
    backgroundWorker.ReportProgress(100, null);
  }

  private void backgroundWorker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
  {
    // If the background operation has been cancelled, set
    // the Cancel property of the event to true.
    if (((BackgroundWorker)sender).CancellationPending == true)
    {
      // CancellationPending is checked only here, before CreatePdf starts.
      e.Cancel = true;
      return;
    }

    e.Result = pdfReport.CreatePdf((string)e.Argument);
  }

  private void backgroundWorker_ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
  {
    // Percentage 0 is reserved for NotifyStart, which is how a start signal is told apart from
    // page progress.
    if (e.ProgressPercentage == 0)
    {
      if (Started != null)
        Started();
    }
    else
    {
      if (Progress != null)
        Progress(this, e.ProgressPercentage);
    }
  }

  private void backgroundWorker_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
  {
    if (Completed != null)
      Completed();

    // ResultReady fires only for a build that ended without an exception or cancellation and
    // returned a non-null value, which is cast to ReportResult; Completed has already fired in
    // every case.
    if (ResultReady != null && e.Error == null && !e.Cancelled && e.Result != null)
    {
      ResultReady(((ReportResult)e.Result).Message, ((ReportResult)e.Result).Severity);
    }
  }

  protected override void Dispose(bool disposing)
  {
    if (disposing && components != null)
    {
      components.Dispose();
    }
    base.Dispose(disposing);
  }

  private void InitializeWorker()
  {
    backgroundWorker = new BackgroundWorker();
    backgroundWorker.WorkerReportsProgress = true;
    backgroundWorker.WorkerSupportsCancellation = true;

    // Set up the Background Worker Events
    backgroundWorker.DoWork += new DoWorkEventHandler(backgroundWorker_DoWork);
    backgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(backgroundWorker_RunWorkerCompleted);
    backgroundWorker.ProgressChanged += new ProgressChangedEventHandler(backgroundWorker_ProgressChanged);
  }
}
