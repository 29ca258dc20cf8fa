/*
 * Renders the timesheets of a set of departments into a PDF with PdfSharp, placing three
 * department blocks on each A4 landscape page and six on pages of other sizes. CreatePdf raises
 * the start and finish events around base.CreatePdf. The overridden steps report fixed progress
 * values of 5, 10 and 15, then a share per page, then 100 after saving. The field processedCount
 * carries over between DrawPage calls, so each page continues from the department where the
 * previous page stopped. DrawFooter reuses the frame left by the last department drawn on the page
 * to position the page footer and explanations.
 */
using System;
using System.Text;
using System.Windows.Forms;

using PdfSharp;
using PdfSharp.Drawing;
using PdfSharp.Drawing.Layout;
using PdfSharp.Pdf;

/// <summary>
/// Класс предназначен для подготовки печати табеля учёта рабочего времени организации
/// </summary>
internal sealed class PdfScheduleDocument : TimesheetPageBase
{
  /// <summary>
  /// Событие, вызываемое перед началом подготовки печати
  /// </summary>
  private BuildStartedHandler buildStarted;

  /// <summary>
  /// Событие, вызываемое по завершении подготовки печати
  /// </summary>
  private BuildFinishedHandler buildFinished;

  /// <summary>
  /// Событие, вызываемое при продвижении подготовки печати
  /// </summary>
  private PageHandler pageProgress;

  /// <summary>
  /// Набор подразделений
  /// </summary>
  private ScheduleControl[] schedules;

  /// <summary>
  /// Общее кол-во подразделений
  /// </summary>
  private int scheduleCount;

  /// <summary>
  /// Кол-во подразделений, приходящееся на одну страницу
  /// </summary>
  private int schedulesPerPage;

  /// <summary>
  /// Кол-во обработанных подразделений
  /// </summary>
  private int processedCount;

  /// <summary>
  /// Положение и размер прямоугольника, ограничивающего подразделение
  /// </summary>
  private XRect frame = new XRect();

  /// <summary>
  /// Конструктор класса
  /// </summary>
  /// <param name="schedules">Набор подразделений</param>
  /// <param name="size">Формат страницы печати</param>
  /// <param name="detailed">Режим детализации выводимых данных (true - вывод на печать дополнительных данных, false - вывод на печать только основных данных)</param>
  public PdfScheduleDocument(ScheduleControl[] schedules, PageSize size, bool detailed)
  {
    // Only a null array is rejected. The array is kept by reference, so later changes to its
    // elements are seen during rendering.
    if (schedules == null)
      throw new ArgumentNullException(StringResources.GetString(563556515));
    this.schedules = schedules;
    // The cached length bounds both the page count and the per-slot check in DrawPage.
    scheduleCount = schedules.Length;
    pageSize = size;
    // The detailed flag is stored in the inherited secured field; DrawPage uses it to choose
    // coloured fills for working-day and day-off markers.
    secured = detailed;
  }

  /// <summary>
  /// Добавляет обработчик, вызываемый перед началом подготовки печати
  /// </summary>
  public override void AddBuildStartedHandler(BuildStartedHandler handler)
  {
    // This is a lock-free add: the loop reads the current delegate, builds a combined one, and
    // installs it with CompareExchange only if the field still holds the value that was read.
    BuildStartedHandler previous;
    BuildStartedHandler current = buildStarted;
    do
    {
      previous = current;
      BuildStartedHandler combined = (BuildStartedHandler)Delegate.Combine(previous, handler);
      current = System.Threading.Interlocked.CompareExchange(ref buildStarted, combined, previous);
    }
    while (current != previous);
  }

  /// <summary>
  /// Удаляет обработчик, вызываемый перед началом подготовки печати
  /// </summary>
  public override void RemoveBuildStartedHandler(BuildStartedHandler handler)
  {
    // Uses the same compare-and-swap loop with Delegate.Remove. Removing a handler that is not
    // subscribed leaves the chain unchanged, and removing the last one leaves the field null.
    BuildStartedHandler previous;
    BuildStartedHandler current = buildStarted;
    do
    {
      previous = current;
      BuildStartedHandler combined = (BuildStartedHandler)Delegate.Remove(previous, handler);
      current = System.Threading.Interlocked.CompareExchange(ref buildStarted, combined, previous);
    }
    while (current != previous);
  }

  /// <summary>
  /// Добавляет обработчик без параметров, вызываемый по завершении подготовки печати
  /// </summary>
  public override void AddBuildFinishedHandler(BuildFinishedHandler handler)
  {
    // Uses the same compare-and-swap loop as AddBuildStartedHandler, applied to the finish event.
    BuildFinishedHandler previous;
    BuildFinishedHandler current = buildFinished;
    do
    {
      previous = current;
      BuildFinishedHandler combined = (BuildFinishedHandler)Delegate.Combine(previous, handler);
      current = System.Threading.Interlocked.CompareExchange(ref buildFinished, combined, previous);
    }
    while (current != previous);
  }

  /// <summary>
  /// Удаляет обработчик, вызываемый по завершении подготовки печати
  /// </summary>
  public override void RemoveBuildFinishedHandler(BuildFinishedHandler handler)
  {
    // Uses the same retry loop with Delegate.Remove for the finish event.
    BuildFinishedHandler previous;
    BuildFinishedHandler current = buildFinished;
    do
    {
      previous = current;
      BuildFinishedHandler combined = (BuildFinishedHandler)Delegate.Remove(previous, handler);
      current = System.Threading.Interlocked.CompareExchange(ref buildFinished, combined, previous);
    }
    while (current != previous);
  }

  /// <summary>
  /// Добавляет обработчик с 2 параметрами:
  /// 1-й - объект-отправитель (System.Object); 
  /// 2-й - процент выполнения подготовки печати
  /// </summary>
  public override void AddPageHandler(PageHandler handler)
  {
    // Uses the same compare-and-swap loop, applied to the progress event that receives the sender
    // and a percentage.
    PageHandler previous;
    PageHandler current = pageProgress;
    do
    {
      previous = current;
      PageHandler combined = (PageHandler)Delegate.Combine(previous, handler);
      current = System.Threading.Interlocked.CompareExchange(ref pageProgress, combined, previous);
    }
    while (current != previous);
  }

  /// <summary>
  /// Удаляет обработчик продвижения подготовки печати
  /// </summary>
  public override void RemovePageHandler(PageHandler handler)
  {
    // Uses the same retry loop with Delegate.Remove for the progress event.
    PageHandler previous;
    PageHandler current = pageProgress;
    do
    {
      previous = current;
      PageHandler combined = (PageHandler)Delegate.Remove(previous, handler);
      current = System.Threading.Interlocked.CompareExchange(ref pageProgress, combined, previous);
    }
    while (current != previous);
  }

  /// <summary>
  /// (Перегружен) Подготавливает данные табеля учёта рабочего времени для отправки на печать
  /// </summary>
  /// <param name="path">Путь к файлу (PDF), который создаётся</param>
  /// <returns>Возвращает объект, описывающий ошибку или значение null</returns>
  public override ReportResult CreatePdf(string path)
  {
    // The handlers run synchronously on the calling thread before any PDF work starts.
    if (buildStarted != null)
      buildStarted();

    ReportResult result = base.CreatePdf(path);

    // Errors from base.CreatePdf come back as a value rather than an exception, so the finish
    // event fires even when result describes a failure.
    if (buildFinished != null)
      buildFinished();

    return result;
  }

  /// <summary>
  /// (Перегружен) Подсчитывает кол-во страниц печати
  /// </summary>
  protected override void CountPages()
  {
    // кол-во подразделений на листе:
    if (pageSize == PageSize.A4)
    {
      // Three blocks fit on a landscape A4 page; other sizes are laid out in portrait and take
      // six.
      schedulesPerPage = 3;
    }
    else
    {
      schedulesPerPage = 6;
    }

    // This is ceiling division. For example, 7 departments at 3 per page give 7 / 3 = 2 with
    // remainder 1, so pageCount becomes 3. An empty set gives 0 pages.
    pageCount = scheduleCount / schedulesPerPage;
    if ((scheduleCount % schedulesPerPage) > 0)
      pageCount++;

    // событие:
    if (pageProgress != null)
    {
      // The progress value is fixed at 5% once the page count is known.
      pageIndex = 5;
      pageProgress(this, pageIndex);
    }
  }

  /// <summary>
  /// (Перегружен) Заполняет общую информацию pdf-документа
  /// </summary>
  protected override void SetDocumentInfo()
  {
    // информация файла печати:
    StringBuilder text = new StringBuilder();
    PdfDocumentInformation info = document.Info;

    text = new StringBuilder();
    // The author is the configured owner plus a resource suffix, or an empty string when no owner
    // is set.
    if (!String.IsNullOrEmpty(SettingsHub.GetOwner()))
      text.Append(SettingsHub.GetOwner() + StringResources.GetString(563556520));

    info.Author = text.ToString();
    // The title takes the first employee name, the lower-cased schedule name and the year of the
    // first department only. This assumes the array holds at least one element.
    ScheduleControl first = schedules[0];

    info.Title = first.GetEmployeeName(0) + StringResources.GetString(563556473) + first.GetScheduleName().ToLower() + StringResources.GetString(563556473) + first.GetYear() + StringResources.GetString(563556449);

    text = new StringBuilder();
    // The creator is a resource prefix plus the application version, followed by one of two
    // resource suffixes depending on whether an owner is configured.
    text.Append(StringResources.GetString(563556456) + Application.ProductVersion);
    if (!String.IsNullOrEmpty(SettingsHub.GetOwner()))
      text.Append(StringResources.GetString(563556520));
    else
      text.Append(StringResources.GetString(563556442));

    info.Creator = text.ToString();

    // событие:
    if (pageProgress != null)
    {
      // The progress value is fixed at 10% after the document information is filled.
      pageIndex = 10;
      pageProgress(this, pageIndex);
    }
  }

  /// <summary>
  /// (Перегружен) Выполняет базовую обработку документа
  /// </summary>
  protected override void ApplySecurity()
  {
    // The base class does the actual processing; this override only adds the 15% progress report
    // afterwards.
    base.ApplySecurity();

    // событие:
    if (pageProgress != null)
    {
      pageIndex = 15;
      pageProgress(this, pageIndex);
    }
  }

  /// <summary>
  /// (Перегружен) Формирует страницы и сохраняет документ под указанным именем
  /// </summary>
  /// <param name="path">Путь к файлу</param>
  /// <returns>Возвращает объект, описывающий ошибку или значение null</returns>
  protected override ReportResult BuildDocument(string path)
  {
    XGraphics graphics;
    double y = 0;
    PdfPage page;

    // формирование страниц:
    while (pageNumber <= pageCount)
    {
      // Each pass adds one page and draws up to schedulesPerPage departments on it. The loop ends
      // once pageNumber, which is incremented after each page, exceeds pageCount.
      page = document.AddPage();
      page.Size = pageSize;
      // The orientation matches the per-page counts chosen in CountPages: A4 is landscape with 3
      // blocks, and other sizes are portrait with 6.
      if (pageSize == PageSize.A4)
        page.Orientation = PageOrientation.Landscape;
      else
        page.Orientation = PageOrientation.Portrait;

      graphics = XGraphics.FromPdfPage(page);

      // DrawPage returns the bottom Y of the last block it drew, so the footer starts below it.
      y = DrawPage(graphics);
      DrawFooter(graphics, y);

      pageNumber++;
      // событие:
      if (pageProgress != null)
      {
        // Each page adds a share of the distance remaining to 100. For example, starting at 15
        // with 3 pages, the first step adds 85 / 4, giving about 36. The value approaches 100 but
        // is set to exactly 100 only in the finally block.
        pageIndex += ((100 - pageIndex) / (pageCount + 1));
        pageProgress(this, pageIndex);
      }
    }

    // A null result means the document was saved without error.
    ReportResult result = null;
    try
    {
      // запись информации в файл:
      document.Save(path);
    }
    catch (Exception ex)
    {
      // A save failure is turned into an Error-severity ReportResult carrying the exception
      // message plus a resource suffix; the exception itself is not rethrown.
      result = new ReportResult(ex.Message + StringResources.GetString(563556594), MessageSeverity.Error);
    }
    finally
    {
      // завершение подготовки:
      if (pageProgress != null)
      {
        // Progress is forced to 100 whether the save succeeded or failed.
        pageIndex = 100;
        pageProgress(this, pageIndex);
      }
    }

    return result;
  }

  /// <summary>
  /// Формирует одну страницу печати данных
  /// </summary>
  /// <param name="graphics">Поверхность, на которой происходит работа</param>
  /// <returns>Возвращает значение Y координаты, где было завершено формирование страницы печати</returns>
  private double DrawPage(XGraphics graphics)
  {
    // позиция:
    TextBlockWriter writer = new TextBlockWriter(graphics);
    XRect rect, inner;

    double x = 0;
    double y = 0;
    // The block width is the number, name, position and totals columns plus one day column per day
    // of the first department's schedule. The same width is used for every block on the page and
    // for the legend.
    double width = ColumnWidths[0] + ColumnWidths[1] + ColumnWidths[2] + ColumnWidths[4] + schedules[0].GetSchedule().GetDayCount() * ColumnWidths[3];

    // для нескольких подразделений:
    for (int slot = 0; slot < schedulesPerPage; slot++)
    {
      // On the last page, slots beyond the end of the array draw nothing, but processedCount still
      // advances for them.
      if (processedCount < scheduleCount)
      {
        ScheduleControl schedule = schedules[processedCount];
        // Augmented schedules get their own row helpers, entry drawing and totals column.
        bool augmented = (schedule is AugmentedDaySchedule);

        // Every block starts TopMarginMm below the current y. At the end of a slot, y is moved to
        // the previous frame's bottom.
        if (y == 0)
        {
          y += TopMarginMm;
        }
        else
        {
          y += TopMarginMm;
        }

        // по центру:
        x = (int)((SideColumnMm - width) / 2 - SideColumnMm);
        // The computed centre is clamped so a block never starts left of SideColumnMm.
        if (x < SideColumnMm)
        {
          x = SideColumnMm;
        }

        // Наименование подразделения:
        string title = schedule.BuildSummary();
        // The department summary is drawn above the frame, and y then drops by one TinyFont line
        // before the frame begins.
        graphics.DrawString(title, TitleFont, XBrushes.Black, x, y);

        y += TinyFont.Height;

        frame.Location = new XPoint(x, y);
        // The 35-unit header band consists of a 20-high row of day numbers and a 15-high row of
        // weekday names below it.
        double height = 35;
        // Each row band is 5 × ColumnWidths[3] high. Non-last pages get one band. On the last
        // page, a single-page document gets one band per roster entry. Otherwise the band count is
        // rosterCount % schedulesPerPage, with 0 meaning schedulesPerPage; for example, a roster
        // of 6 at 3 per page gives 3 bands.
        if (pageNumber == pageCount)
        {
          if (pageNumber == 1)
          {
            height += schedule.GetRosterCount() * 5 * ColumnWidths[3];
          }
          else
          {
            int rest = (schedule.GetRosterCount() % schedulesPerPage);
            if (rest == 0)
              rest = schedulesPerPage;
            height += (rest * 5 * ColumnWidths[3]);
          }
        }
        else
        {
          height = height + (5 * ColumnWidths[3]);
        }

        frame.Size = new XSize(width, height);
        graphics.DrawRectangle(HeavyPen, frame);

        // Each column divider runs the full frame height, crossing both the header and the data
        // bands.
        x += ColumnWidths[0];
        graphics.DrawLine(MediumPen, new XPoint(x, y), new XPoint(x, y + frame.Height));

        // горизональная линия между наименованием и заголовком:
        graphics.DrawLine(MediumPen, new XPoint(frame.X, frame.Y + 35), new XPoint(frame.X + frame.Size.Width, frame.Y + 35));

        // окно номера в табеле:
        rect = new XRect(frame.Location, new XSize(ColumnWidths[0], 35));
        graphics.DrawString(StringResources.GetString(563545439), HeaderBoldFont, XBrushes.Black, rect, CenterFormat);

        // окно ФИО:
        rect = new XRect(x, y, ColumnWidths[1], 35);
        // x advances after the cell rectangle is built, so the divider lands on the cell's right
        // edge. The name header goes through the TextBlockWriter, not the graphics object.
        x += ColumnWidths[1];
        graphics.DrawLine(MediumPen, new XPoint(x, y), new XPoint(x, y + frame.Height));
        writer.DrawString(StringResources.GetString(563549378), HeaderBoldFont, XBrushes.Black, rect, CenterFormat);

        // окно "Должность":
        rect = new XRect(x, y, ColumnWidths[2], 35);
        x += ColumnWidths[2];
        graphics.DrawLine(MediumPen, new XPoint(x, y), new XPoint(x, y + frame.Height));
        graphics.DrawString(StringResources.GetString(563545376), HeaderBoldFont, XBrushes.Black, rect, CenterFormat);

        // окна дней:
        byte dayCount = (byte)schedule.GetSchedule().GetDaysInMonth();
        // dayX remembers where the day columns start, so the weekday loop can walk them again.
        double dayX = x;
        for (byte day = 1; day <= dayCount; day++)
        {
          // Each day cell is 20 high. The inner rectangle is inset by 1.3 on every side and holds
          // the state marker.
          rect = new XRect(x, y, ColumnWidths[3], 20);
          inner = XRect.Inflate(rect, -1.3, -1.3);

          x += ColumnWidths[3];

          // Only the divider after the last day uses the medium pen, which separates the days from
          // the totals column.
          if (day != dayCount)
            graphics.DrawLine(ThinPen, new XPoint(x, y), new XPoint(x, y + frame.Height));
          else
            graphics.DrawLine(MediumPen, new XPoint(x, y), new XPoint(x, y + frame.Height));

          PageState kind = schedule.GetSchedule().GetWeekInfo(day).State;
          if (kind == PageState.Working)
          {
            if (secured)
            {
              graphics.DrawEllipse(XBrushes.DeepSkyBlue, inner);
            }
            graphics.DrawEllipse(ThinPen, inner);

            graphics.DrawLine(ThinPen, new XPoint(rect.Left + 1.3, rect.Top), new XPoint(rect.Left + 1.3, rect.Top + frame.Height));
          }
          else if (kind == PageState.DayOff)
          {
            if (secured)
            {
              graphics.DrawEllipse(XBrushes.OrangeRed, inner);
            }
            else
            {
              graphics.DrawEllipse(XBrushes.Gray, inner);
            }
            graphics.DrawEllipse(ThinPen, inner);

            graphics.DrawLine(ThinPen, new XPoint(rect.Left + 1.3, rect.Top), new XPoint(rect.Left + 1.3, rect.Top + frame.Height));
            graphics.DrawLine(ThinPen, new XPoint(rect.Right - 1.3, rect.Top), new XPoint(rect.Right - 1.3, rect.Top + frame.Height));
          }
          // The day number is drawn after the marker so it appears on top of it.
          graphics.DrawString((day).ToString(), HeaderBoldFont, XBrushes.Black, rect, CenterFormat);
        }

        // ячейка формирования кода за день:
        rect = new XRect(x, y, ColumnWidths[4], 35);
        graphics.DrawString(StringResources.GetString(563545375), HeaderBoldFont, XBrushes.Black, rect, CenterFormat);

        // The weekday row starts 20 below the frame top. Its upper divider stops at the start of
        // the totals column.
        double weekdayY = y + 20;
        graphics.DrawLine(ThinPen, new XPoint(dayX, weekdayY), new XPoint(frame.Right - ColumnWidths[4], weekdayY));

        // день недели:
        for (byte day = 1; day <= dayCount; day++)
        {
          int weekday = new MonthNames((ushort)schedule.GetYear(), (byte)schedule.GetMonth()).GetWeekday((int)day);
          // GetWeekday is used as 1-based, so ShortNames must hold an entry for every value it
          // returns.
          string weekdayName = WeekdayNames.ShortNames[weekday - 1];
          // Weekday cells are 15 high, filling the remainder of the 35-unit header band.
          rect = new XRect(dayX, weekdayY, ColumnWidths[3], 15);
          graphics.DrawString(weekdayName, SmallFont, XBrushes.Black, rect, CenterFormat);

          dayX += ColumnWidths[3];
        }

        // A single row band is drawn per department, so row is always 0 in the loops below.
        int rowCount = 1;
        // dataX is set to the left edge of the position column. Casting frame.Left to int drops
        // its fractional part.
        double dataX = (int)frame.Left + ColumnWidths[0] + ColumnWidths[1];

        // вывод информации:
        for (int row = 0; row < rowCount; row++)
        {
          int number = 1;

          // A row band starts at frame.Top + 35 + row × 5 × ColumnWidths[3] and is 5 ×
          // ColumnWidths[3] high.
          rect = new XRect(new XPoint(frame.Left, frame.Top + 35 + (row * 5 * ColumnWidths[3])), new XSize(ColumnWidths[0], 5 * ColumnWidths[3]));
          graphics.DrawString((number).ToString() + StringResources.GetString(563556520), BodyFont, XBrushes.Black, rect, CenterFormat);

          rect = new XRect(new XPoint(frame.Left + ColumnWidths[0], frame.Top + 35 + (row * 5 * ColumnWidths[3])), new XSize(ColumnWidths[1], 5 * ColumnWidths[3]));
          writer.DrawString(schedule.GetEmployeeName(number - 1), BodyFont, XBrushes.Black, rect, CenterFormat);

          // The helper chosen here draws the band's inner grid, using the frame, the 35-unit
          // header height, dataX and the row index.
          if (augmented)
          {
            DrawSummaryRows(graphics, frame, 35, dataX, row);
          }
          else
          {
            DrawGridRows(graphics, frame, 35, dataX, row);
          }

          // This medium line closes the bottom of the row band across the full frame width.
          graphics.DrawLine(MediumPen, new XPoint(frame.Left, frame.Top + 35 + ((row + 1) * 5 * ColumnWidths[3])), new XPoint(frame.Right, frame.Top + 35 + ((row + 1) * 5 * ColumnWidths[3])));

          // cellX is the left edge of the first day column, just past the position column.
          double cellX = dataX + ColumnWidths[2];
          ScheduleEntry2 entry;
          // цикл по дням месяца:
          for (int day = 0; day < dayCount; day++)
          {
            // Augmented schedules are indexed by row and the others by number − 1; both are 0
            // here. Days are passed 1-based.
            if (augmented)
            {
              entry = ((AugmentedDaySchedule)schedule).GetEntry(row, (byte)(day + 1));
            }
            else
            {
              entry = schedule.GetEntry(number - 1, (byte)(day + 1));
            }

            // A null entry leaves the day cell empty. Otherwise the entry goes into a
            // ColumnWidths[3] square at the top of the band.
            if (entry != null)
            {
              // прямоугольник для вывода данных:
              rect = new XRect(new XPoint(cellX + day * ColumnWidths[3], frame.Top + 35 + (row * 5 * ColumnWidths[3])), new XSize(ColumnWidths[3], ColumnWidths[3]));
              if (augmented)
              {
                DrawEntryLine(graphics, entry, rect);
              }
              else
              {
                DrawEntryCell(graphics, entry, rect);
              }
            }

            // выводим также информацию про дополнительные часы:
            if (augmented)
            {
              // The duty entry sits in the fourth sub-row of the band, offset by 3 ×
              // ColumnWidths[3] from its top.
              entry = ((AugmentedDaySchedule)schedule).GetDutyEntry(row, (byte)(day + 1));
              if (entry != null)
              {
                rect = new XRect(new XPoint(cellX + day * ColumnWidths[3],
                  frame.Top + 35 + (row * 5 * ColumnWidths[3]) + (3 * ColumnWidths[3])), new XSize(ColumnWidths[3], ColumnWidths[3]));
                DrawEntryTimes(graphics, entry, rect);
              }
            }
          }
        }

        // dataX moves past the position and day columns to the left edge of the totals column.
        dataX += ColumnWidths[2] + dayCount * ColumnWidths[3];

        // последняя колонка, выводящая итоговые показатели:
        StringBuilder text = new StringBuilder(24);
        TimeSpan time;
        TimeSpan other;

        for (int row = 0; row < rowCount; row++)
        {
          int number = 1;

          // The totals are stacked in sub-rows that are each ColumnWidths[3] high. Regular
          // schedules fill three of the five sub-rows in the band, and augmented ones fill all
          // five.
          y = ((int)frame.Top) + 35 + (row * 5 * ColumnWidths[3]);
          rect = new XRect(dataX, y, ColumnWidths[4], ColumnWidths[3]);

          //код за день:
          if (augmented)
          {
            graphics.DrawString(((AugmentedDaySchedule)schedule).GetDutyCount(number - 1).ToString(), BodyFont, XBrushes.Black, rect, CenterFormat);
          }
          else
          {
            // The first sub-row shows the shift code; for augmented schedules it shows the duty
            // count instead.
            graphics.DrawString(schedule.GetShiftCode(number - 1).ToString(), BodyFont, XBrushes.Black, rect, CenterFormat);
          }

          y += ColumnWidths[3];
          rect = new XRect(dataX, y, ColumnWidths[4], ColumnWidths[3]);

          //кол-во часов:
          if (augmented)
          {
            time = ((AugmentedDaySchedule)schedule).GetDutyTime(number - 1);
            graphics.DrawString(TimeFormatter.Format(time), BodyFont, XBrushes.Black, rect, CenterFormat);
          }
          else
          {
            // The builder is cleared and reused, so each total starts from empty text.
            text.Clear();

            // The second sub-row shows worked and planned time as "worked/planned".
            time = schedule.GetWorkedTime(number - 1);
            other = schedule.GetPlannedTime(number - 1);

            text.Append(TimeFormatter.Format(time));
            text.Append('/');
            text.Append(TimeFormatter.Format(other));

            graphics.DrawString(text.ToString(), BodyFont, XBrushes.Black, rect, CenterFormat);
          }

          y += ColumnWidths[3];
          rect = new XRect(dataX, y, ColumnWidths[4], ColumnWidths[3]);

          //кол-во переработанных часов:
          if (augmented)
          {
            graphics.DrawString(((AugmentedDaySchedule)schedule).GetPaidCount(number - 1).ToString(), BodyFont, XBrushes.Black, rect, CenterFormat);
          }
          else
          {
            // The overtime is worked time minus assigned time. Zero prints as "0", a positive
            // value gets a "+" prefix, and a negative value is left to TimeFormatter. For example,
            // 170 h worked against 168 h assigned prints "+" followed by the formatted 2 h.
            other = schedule.GetWorkedTime(number - 1) - schedule.GetAssignedTime(number - 1);

            text.Clear();
            if (other.TotalHours == 0)
            {
              text.Append('0');
            }
            else
            {
              if (other.TotalHours > 0)
              {
                text.Append('+');
              }
              text.Append(TimeFormatter.Format(other));
            }

            graphics.DrawString(text.ToString(), BodyFont, XBrushes.Black, rect, CenterFormat);
          }

          // Only augmented schedules fill the fourth and fifth sub-rows, with paid time and
          // planned time.
          if (augmented)
          {
            y += ColumnWidths[3];
            rect = new XRect(dataX, y, ColumnWidths[4], ColumnWidths[3]);

            //кол-во часов раб.дня:
            time = ((AugmentedDaySchedule)schedule).GetPaidTime(number - 1);
            graphics.DrawString(TimeFormatter.Format(time), BodyFont, XBrushes.Black, rect, CenterFormat);

            y += ColumnWidths[3];
            rect = new XRect(dataX, y, ColumnWidths[4], ColumnWidths[3]);

            //кол-во рабочих часов:
            time = schedule.GetPlannedTime(number - 1);
            graphics.DrawString(TimeFormatter.Format(time), BodyFont, XBrushes.Black, rect, CenterFormat);
          }
        }

        // расшифровка кодов:
        y = frame.Top + 35 + (rowCount * 5 * ColumnWidths[3]);

        StringBuilder legend;
        TimeSlot[] timeSlots;

        // The legend of time-slot codes is drawn only in Detailed mode and only for non-augmented
        // schedules.
        if ((SettingsStore.GetMode() == ActivityMode.Detailed) && (!augmented))
        {
          legend = new StringBuilder(StringResources.GetString(563545347), 512);

          timeSlots = schedule.GetAllSlots();
          // Null slots are skipped. Each remaining slot adds its code, a separator, its duration
          // in hours and minutes with seconds dropped, and a delimiter.
          foreach (TimeSlot timeSlot in timeSlots)
          {
            if (timeSlot != null)
            {
              legend.Append(timeSlot.Code.ToString());
              legend.Append(StringResources.GetString(563570096));
              legend.Append(TimeFormatter.Format(new TimeSpan(timeSlot.Duration.Hours, timeSlot.Duration.Minutes, 0), false));
              legend.Append(StringResources.GetString(563545792));
            }
          }

          // Length also counts null slots. With more than 12 slots, the legend starts 5 units
          // lower.
          if (timeSlots.Length > 12)
          {
            y += 5;
          }

          // The legend spans the full block width and is drawn through the TextBlockWriter with
          // left alignment.
          rect = new XRect(frame.Left, y, width, ColumnWidths[0]);
          writer.DrawString(legend.ToString(), HeaderBoldFont, XBrushes.Black, rect, LeftFormat);
        }

        // y goes to the frame bottom regardless of the legend, so the next block's margin is
        // measured from there.
        y = frame.Y + frame.Height;
      }
      processedCount++;
    }// конец цикла по подразделениям...

    // Returns the bottom of the last drawn frame, or 0 if no department was drawn on this page.
    return y;
  }

  /// <summary>
  /// Подготавливает итоговые сведения страницы печати
  /// </summary>
  /// <param name="graphics">Поверхность, на которой происходит работа</param>
  /// <param name="y">Значение координаты Y</param>
  private void DrawFooter(XGraphics graphics, double y)
  {
    XRect rect;
    double x = 0;
    // The footer starts one HeaderBoldFont line plus 10 units below the last block.
    y += (HeaderBoldFont.Height + 10);

    StringBuilder text = new StringBuilder(512);
    text.Remove(0, text.Length);
    // The text holds the page number, the page count and the generation time, joined by resource
    // strings.
    text.Append(StringResources.GetString(563557002) + pageNumber + StringResources.GetString(563556988) + pageCount);
    text.Append(StringResources.GetString(563545781) + GeneratedAt);

    // The footer uses the frame of the last department drawn, so it aligns with that block's left
    // edge and width.
    rect = new XRect(frame.Left, y, frame.Width, ColumnWidths[0]);
    // Extra text with the product version is appended when no owner is configured or the
    // configured expiry date has passed.
    if (String.IsNullOrEmpty(SettingsHub.GetOwner()) || (SettingsHub.GetExpiry() < DateTime.Now))
      text.Append(StringResources.GetString(563558200) + Application.ProductVersion + StringResources.GetString(563558163));
    graphics.DrawString(text.ToString(), SmallFont, XBrushes.Black, rect, RightFormat);

    #region Пояснения под табелем

    // The explanation block starts at the frame's left edge, one HeaderBoldFont line below the
    // page text.
    x = frame.Left;
    y += HeaderBoldFont.Height;
    double top = y;
    int column = 1;

    // количество строк в одном столбце
    int rowsPerColumn = 5;

    EntryTable table = new EntryTable();
    int count = table.GetCount();
    // EntryTable lines are laid out in columns of five. After indices 4, 9, 14 and so on, x shifts
    // right by ColumnWidths[1] and y returns to the top. For example, 12 entries give columns of
    // 5, 5 and 2.
    for (int i = 0; i < count; i++)
    {
      rect = new XRect(x, y, frame.Width, ColumnWidths[0]);
      graphics.DrawString(table.GetEntry(i), TinyFont, XBrushes.Black, rect, LeftFormat);

      y += TinyFont.Height;

      // После 5-ой строки переходим на новый столбец
      if (i == (rowsPerColumn * column - 1))
      {
        column++;
        x += ColumnWidths[1];

        y = top;
      }
    }

    // The second block starts at the same top, one column further right than the last EntryTable
    // column.
    y = top;
    x += ColumnWidths[1];

    // Колонка разделитель

    double secondTop = y;
    column = 1;

    // количество строк в одном столбце
    rowsPerColumn = 5;

    int numberCount = 1;

    // With numberCount set to 1, this loop draws a single line made of "1" and a resource suffix.
    for (int i = 0; i < numberCount; i++)
    {
      rect = new XRect(x, y, frame.Width, ColumnWidths[0]);
      graphics.DrawString(numberCount.ToString() + StringResources.GetString(563545750), TinyFont, XBrushes.Black, rect, LeftFormat);

      y += TinyFont.Height;

      // После 5-ой строки переходим на новый столбец
      if (i == (rowsPerColumn * column - 1))
      {
        column++;
        x += ColumnWidths[1];

        y = top;
      }
    }

    x = frame.Left;
    // The closing line sits a fixed four HeaderBoldFont lines below the block top, however many
    // rows the entries used.
    y = secondTop + 4 * HeaderBoldFont.Height;

    // The closing line width counts a fixed 30 day columns rather than the actual number of days.
    double lineWidth = ColumnWidths[0] + ColumnWidths[1] + ColumnWidths[2] + ColumnWidths[4] + (30 * ColumnWidths[3]);
    rect = new XRect(x, y, lineWidth, ColumnWidths[0]);
    // Both closing strings share one rectangle, one left-aligned and the other right-aligned.
    graphics.DrawString(StringResources.GetString(563545712), TinyFont, XBrushes.Black, rect, LeftFormat);

    graphics.DrawString(StringResources.GetString(563545628), TinyFont, XBrushes.Black, rect, RightFormat);

    #endregion
  }
}
