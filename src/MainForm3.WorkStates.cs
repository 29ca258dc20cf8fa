/*
 * Holds the delegate types and small state objects that MainForm3 passes between its UI code and
 * background or parallel work. Most types are plain field holders with empty constructors, so
 * callers fill every field before handing an instance on. LookupWorker is the one with logic: it
 * opens one document per row of a shared LookupRequest, writes each into the matching slot of a
 * shared result array, and halts the whole parallel loop on the first reported error.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using PdfSharp.Drawing;
using PdfSharp.Pdf;
using PdfSharp.Pdf.Security;

internal sealed partial class MainForm3 : Form
{
    /// <summary>
    /// Delegate shapes for calling back with a form, or with a control and its new text.
    /// </summary>
    private delegate void FormAction(Form form);
    private delegate void ControlTextAction(Control control, String text);
    private sealed class ReportData
    {
        public List<Byte> Bytes;
        public String     FileName;
        public Object     Tag;
        public MainForm3  Form;
        public String     Caption;
        public Int32      RetryCount;

        public ReportData()
        {
        }
    }
    private sealed class RecordBatch
    {
        public List<CalendarPage> Rows;
        public MainForm3          Owner;

        public RecordBatch()
        {
        }
    }
    private sealed class SelectionState
    {
        public CalendarPrintForm Source;

        public SelectionState()
        {
        }
    }
    private sealed class ParallelScanWorker
    {
        public MainForm3.ReportData Data;
        public ScheduleBuilder2[]   Results;

        public ParallelScanWorker()
        {
        }
    }
    /// <summary>
    /// Bundles holders for a print source and a row batch with a key/value pair and a result array,
    /// so one object carries all of the state for a select-and-load step.
    /// </summary>
    private sealed class SelectLoadState
    {
        public MainForm3.SelectionState SourceHolder;
        public MainForm3.RecordBatch    BatchHolder;
        public String                   Key;
        public Object                   Value;
        public ScheduleBuilder2[]       Results;

        public SelectLoadState()
        {
        }
    }
    private sealed class DocumentLoadState
    {
        public ItemCollection Plan;
        public String         Text;
        public Object         Parameter;
        public MainForm3      Form;

        public DocumentLoadState()
        {
        }
    }
    private sealed class DocumentLoadBatch
    {
        public MainForm3.DocumentLoadState Context;
        public ScheduleBuilder2[]          Results;

        public DocumentLoadBatch()
        {
        }
    }
    private sealed class LookupRequest
    {
        public CalendarPage[] Rows;
        public String         ErrorMessage;
        /// <summary>
        /// Typed as Object, so it holds a boxed true once a lookup fails and stays null until then.
        /// </summary>
        public Object         Failed;
        public MainForm3      Form;

        public LookupRequest()
        {
        }
    }
    private sealed class LookupWorker
    {
        public MainForm3.LookupRequest Request;
        /// <summary>
        /// Indexed like Request.Rows; each slot is filled only by the iteration that handles that
        /// row.
        /// </summary>
        public ScheduleBuilder2[]      Results;

        public LookupWorker()
        {
        }

        /// <summary>
        /// Handles the half-open index range from Item1 up to but not including Item2, so ranges
        /// such as (0,4) and (4,8) cover rows 0 to 7 with no overlap.
        /// </summary>
        public void ProcessRange(Tuple<Int32, Int32> range, System.Threading.Tasks.ParallelLoopState loopState)
        {
            for (var i = range.Item1; i < range.Item2; i++)
            {
                var error = (String)null;
                var name = Request.Rows[i].GetName();
                var number = (UInt16)Request.Rows[i].GetYear();
                var flag = Request.Rows[i].GetMonth();
                // A null result with an empty error leaves Results[i] untouched and the loop goes
                // on; only a non-empty error counts as a failure.
                var document = Request.Form.OpenDocumentForLoad(name, number, flag, out error);

                if (document != null)
                    System.Threading.Interlocked.Exchange(ref Results[i], document);
                else
                    if (!String.IsNullOrEmpty(error))
                {
                    // Because several ranges can fail at once, the last writer's message wins;
                    // Failed is set after the message is stored.
                    System.Threading.Interlocked.Exchange(ref Request.ErrorMessage, error);
                    System.Threading.Interlocked.Exchange(ref Request.Failed, true);
                    // Stop asks the other ranges to end too; the IsStopped check after each row
                    // lets this range end as soon as any range has stopped.
                    loopState.Stop();
                }

                if (loopState.IsStopped)
                    break;
            }
        }
    }
}
