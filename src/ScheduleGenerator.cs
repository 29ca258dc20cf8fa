using System;
using System.Windows.Forms;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading.Tasks;

/// <summary>
/// Предоставляет базовый класс для переноса в журнал рабочего времени последних отметок сотрудников за предыдущий месяц
/// </summary>
internal abstract class ScheduleGenerator
{
  #region Поля

  private readonly string errorCaption = StringResources.GetString(563418193);
  private readonly string errorPrefix = StringResources.GetString(563350419);
  private readonly string errorSuffix = StringResources.GetString(563350364);

  /// <summary>
  /// Вспомогательный объект для работы с журналом рабочего времени
  /// </summary>
  protected AttendanceJournal writer;

  /// <summary>
  /// Вспомогательный объект для работы со списком подразделений
  /// </summary>
  protected TableSourceBase validator;

  /// <summary>
  /// Вспомогательный объект для работы с графиком работы
  /// </summary>
  protected CalendarData calendar;

  /// <summary>
  /// Исходный график
  /// </summary>
  protected ScheduleControl source;

  /// <summary>
  /// Набор подразделений
  /// </summary>
  protected ScheduleControl[] sources;

  #endregion

  /// <summary>
  /// Конструктор класса
  /// </summary>
  /// <param name="sources">Набор подразделений</param>
  /// <param name="schedule">Исходный график</param>
  public ScheduleGenerator(ScheduleControl[] sources, ScheduleControl schedule)
  {
    calendar = schedule.GetCalendarData();
    source = schedule;

    this.sources = sources;

    validator = new DailyScheduleSource(sources, schedule);
    // The journal has one row per calendar row.
    writer = new AttendanceJournal(schedule.GetCalendarData().GetRowCount());
  }

  /// <summary>
  /// Подготавливает информацию для отправки в журнал рабочего времени
  /// </summary>
  /// <returns>Истина, если подготовка информации произошла успешно</returns>
  public bool Generate()
  {
    // A failed Prepare stops before any journal entry is written.
    if (!validator.Prepare())
    {
      MessageBoxHelper.Show(errorPrefix + validator.GetDescription() + errorSuffix, errorCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
      return false;
    }

    ComputeInParallel();

    // The base OnGenerated returns false, so Generate reports success only when a derived class
    // overrides it.
    bool result = OnGenerated();

    return result;
  }

  /// <summary>
  /// Заносит в журнал последние отметки сотрудников за предыдущий месяц
  /// </summary>
  protected void StoreResults()
  {
    ScheduleEntry2 entry;
    ushort year = (ushort)source.GetYear();
    byte month = (byte)source.GetMonth();
    // Steps back one month; month 1 becomes month 12 of the previous year.
    if (month > 1)
    {
      month--;
    }
    else
    {
      month = 12;
      year--;
    }

    int rowCount = source.GetCalendarData().GetRowCount();
    for (int i = 0; i < rowCount; i++)
    {
      entry = FindLastEntry(sources, source.GetEmployeeName(i), year, month);
      if (entry != null)
      {
        // Priority is used as the day of month and must exist in that month, or the DateTime
        // constructor throws. Seconds are zeroed.
        writer.SetEntry(i, new DateTime((int)year, (int)month, (int)entry.Priority, entry.Start.Hours, entry.Start.Minutes, 0), entry.Duration, entry.Detail.GetKind(), (int)entry.Weight);
      }
      else
      {
        // An employee with no entry gets a blank row: default date, zero duration,
        // AbsenceKind.None2 and weight 0.
        writer.SetEntry(i, default(DateTime), default(TimeSpan), AbsenceKind.None2, 0);
      }
    }
    // Written once, after all rows are set.
    writer.Flush();
  }

  /// <summary>
  /// Заносит в журнал последние отметки сотрудников за предыдущий месяц,
  /// выполняя поиск параллельно
  /// </summary>
  protected void ComputeInParallel()
  {
    int count, index;
    ScheduleEntry2 entry;

    #region Подготовка

    ushort year = (ushort)source.GetYear();
    byte month = (byte)source.GetMonth();
    if (month > 1)
    {
      month--;
    }
    else
    {
      month = 12;
      year--;
    }

    count = source.GetEmployeeCount();

    // labels must hold at least count names, one per index.
    string[] labels = source.GetRosterNames();

    DayResult[] slots = new DayResult[count];

    #endregion

    // Поиск последней отметки для каждого сотрудника
    if (count > 0)
    {
      Parallel.ForEach(Partitioner.Create(0, count), range =>
      {
        // Each range is [Item1, Item2). Every index writes only its own slot, so slots needs no
        // lock.
        for (int i = range.Item1; i != range.Item2; ++i)
        {
          slots[i] = new DayResult(i, FindLastEntry(sources, labels[i], year, month));
        }
      });
    }

    // Вывод в итоговую таблицу информации
    foreach (DayResult slot in slots)
    {
      index = slot.index;

      if (slot.result != null)
      {
        entry = slot.result;
        writer.SetEntry(index, new DateTime((int)year, (int)month, (int)entry.Priority, entry.Start.Hours, entry.Start.Minutes, 0),
          entry.Duration, entry.Detail.GetKind(), (int)entry.Weight);
      }
      else
      {
        writer.SetEntry(index, default(DateTime), default(TimeSpan), AbsenceKind.None2, 0);
      }
    }

    writer.Flush();
  }

  /// <summary>
  /// Вызывается после подготовки информации
  /// </summary>
  /// <returns>Истина, если обработка прошла успешно</returns>
  protected virtual bool OnGenerated()
  {
    return false;
  }

  /// <summary>
  /// Возвращает данные журнала на момент окончания смены предыдущего дня
  /// </summary>
  /// <param name="day">День месяца</param>
  /// <param name="code">Код сотрудника</param>
  /// <returns>Данные журнала рабочего времени</returns>
  protected int[] ResolveSlots(int day, int code)
  {
    DateTime date = new DateTime(source.GetYear(), source.GetMonth(), day);
    // Day 1 falls back to the last day of the previous month.
    date = date.AddDays(-1);

    TimeSlot slot = calendar.GetTimeSlot(day, code);

    // A slot of 8:30 with Count 15 gives the previous day at 08:45. The days part of Duration is
    // ignored.
    date = date.AddHours(slot.Duration.Hours);
    date = date.AddMinutes(slot.Duration.Minutes);
    date = date.Add(new TimeSpan(0, slot.Count, 0));

    return writer.FindEntries(date, code);
  }

  /// <summary>
  /// Возвращает данные о посещении сотрудником места работы
  /// </summary>
  /// <param name="sources">Набор подразделений, в которых сотрудник работал в течение месяца</param>
  /// <param name="label">Инициалы сотрудника</param>
  /// <param name="year">Год</param>
  /// <param name="month">Месяц</param>
  /// <returns>Структура, описывающая данные о посещении сотрудником места работы или null</returns>
  private Endpoint FindLastEntry(ScheduleControl[] sources, string label, ushort year, byte month)
  {
    Endpoint found = null;
    byte daysInMonth = (byte)DateTime.DaysInMonth(year, month);

    TimeSheetBase sheet = new TimeSheetBase(sources, label, source.GetCalendarData(), year, month);

    // A load failure shows an error and returns null, the same result as no entry.
    if (!sheet.Load())
    {
      MessageBoxHelper.Show(errorPrefix + validator.GetDescription() + errorSuffix, errorCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
      return null;
    }

    // Scans from the last day backwards and returns at the first day that yields an entry. The
    // byte loop ends when day drops to 0.
    for (byte day = daysInMonth; day >= 1; day--)
    {
      DayRecord record = sheet.GetDay(day);
      if (record != null)
      {
        EndpointPair[] pairs = record.GetPairs();

        if (pairs != null)
        {
          // Пробегаемся по всем отделам, и ищем максимальное значение:
          Endpoint candidate = validator.FindLatest(pairs);

          if (found == null)
          {
            found = candidate;
          }
          else
          {
            Endpoint latest = SelectLatest(found, candidate);
            if (latest.End() > found.End())
              found = latest;
          }
        }

        if (found != null)
        {
          // Как только нашли хоть 1 значение (интересует только последняя запись в журнале) - возвращаем его
          return found;
        }
      }
    }

    // Возвращаем null для отслеживания ошибок
    return null;
  }

  /// <summary>
  /// Определяет наиболее свежую информацию
  /// </summary>
  /// <param name="first">Информация 1</param>
  /// <param name="second">Информация 2</param>
  /// <returns>Информация, где на последний раз индетифицирован сотрудник</returns>
  private Endpoint SelectLatest(Endpoint first, Endpoint second)
  {
    if ((first == null) && (second == null))
      return null;

    if ((first != null) && (second == null))
      return first;

    if ((first == null) && (second != null))
      return second;

    // Priority serves as the day of month, and the end time is added to that date.
    DateTime firstTime = new DateTime((int)first.Year, (int)first.Month, (int)first.Priority).Add(first.End());
    DateTime secondTime = new DateTime((int)second.Year, (int)second.Month, (int)second.Priority).Add(second.End());

    // Equal times return first.
    if (firstTime < secondTime)
    {
      return second;
    }
    else if (firstTime > secondTime)
    {
      return first;
    }
    else
    {
      return first;
    }
  }

  /// <summary>
  /// Результат поиска для одного сотрудника
  /// </summary>
  private sealed class DayResult
  {
    public readonly int index;
    public readonly ScheduleEntry2 result;

    public DayResult(int index, ScheduleEntry2 result)
    {
      this.index = index;
      this.result = result;
    }
  }
}
