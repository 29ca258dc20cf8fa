#region Imports

using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using PdfSharp;

#endregion

/// <summary>
///   Główny formularz aplikacji.
/// </summary>
internal sealed partial class MainForm3 : Form {

    /// <summary>
    ///   Obsługa klawiszy przechwyconych w oknie podrzędnym MDI,
    ///   a niewykorzystanych w tym oknie.
    /// </summary>
    private void HandleShortcutKey(object sender, KeyEventArgs e) {

        if(ActiveMdiChild != null) {
            var document = GetActiveDocument();
            // index is the active document's position among MdiChildren. The active child must
            // have a document, or the calls on it throw.
            var index = IndexOfChild(document.GetName(), document.GetSchedule().GetDate());
            var child = (MainForm4)ActiveMdiChild;

            switch (e.KeyCode) {

                // End and Home always go to the child window, whether or not a calendar view is
                // open.
                case Keys.End:
                case Keys.Home:
                if(child != null) {
                    child.HandleNavigationKey(sender, e);
                }
                break;

                case Keys.PageUp: {
                    // Paging stops at the first window and does not wrap.
                    if(index > 0) {
                        MdiChildren[index - 1].Focus();
                    }
                    break;
                }

                case Keys.PageDown: {
                    // Paging stops at the last window. If index is -1, PageUp does nothing and
                    // PageDown focuses the first window.
                    if(index < MdiChildren.Length - 1) {
                        MdiChildren[index + 1].Focus();
                    }
                    break;
                }

                // zmniejszenie wymiarów karty
                case Keys.Left: {
                    // Shift+Control is tested first, so the combined modifiers are never treated
                    // as Shift alone. Without a calendar view, the key goes to the child window's
                    // navigation.
                    if(calendarView != null) {
                        if(e.Shift && e.Control) {
                            calendarView.DecrementBothDays();
                        } else if(e.Shift) {
                            calendarView.DecrementEndDay();
                        } else if(e.Control) {
                            calendarView.DecrementStartDay();
                        } else {
                            calendarView.PositionHorizontal();
                        }
                    } else if(child != null) {
                        child.HandleNavigationKey(sender, e);
                    }
                    break;
                }

                // powiększenie wymiarów karty
                case Keys.Right: {
                    if(calendarView != null) {
                        if(e.Shift && e.Control) {
                            calendarView.IncrementBothDays();
                        } else if(e.Shift) {
                            calendarView.IncrementStartDay();
                        } else if(e.Control) {
                            calendarView.IncrementEndDay();
                        } else {
                            calendarView.SelectNextDay();
                        }
                    } else if(child != null) {
                        child.HandleNavigationKey(sender, e);
                    }
                    break;
                }

                // przesunięcie karty w górę o jeden wiersz
                case Keys.Up: {
                    if(calendarView != null) {
                        calendarView.SelectPreviousEmployee();
                    } else if(child != null) {
                        child.HandleNavigationKey(sender, e);
                    }
                    break;
                }

                // przesunięcie karty w dół o jeden wiersz
                case Keys.Down: {
                    if(calendarView != null) {
                        calendarView.SelectNextEmployee();
                    } else if(child != null) {
                        child.HandleNavigationKey(sender, e);
                    }
                    break;
                }

                // wymazanie karty
                case Keys.Delete: {
                    // Ctrl+Delete is left to deleteMenuItem, whose shortcut runs on key down
                    // whether a calendar view is open or not. Shift gives the extended clear,
                    // except on an AugmentedDaySchedule, which falls back to the plain clear.
                    if(e.Control) {
                        // deleteMenuItem's shortcut runs DeleteClick on key down.
                    } else if(calendarView != null) {
                        if(e.Shift && !(calendarView.GetSchedule() is AugmentedDaySchedule)) {
                            calendarView.BlockRange();
                        } else {
                            calendarView.ResetSelectedCell();
                        }
                    }
                    break;
                }

                case Keys.Escape: {
                    if(calendarView != null) {
                        calendarView.CloseForm();
                    }
                    break;
                }

                // wstawienie karty ze schowka
                case Keys.V: {
                    if(calendarView != null) {
                        // Only Ctrl+Shift+V acts here, and never on an AugmentedDaySchedule. Other
                        // V combinations do nothing in this handler.
                        if(!(calendarView.GetSchedule() is AugmentedDaySchedule) && e.Control && e.Shift) {
                            calendarView.ApplyRangeEdit();
                        }
                    }
                    break;
                }

                // urlop wypoczynkowy lub wychowawczy
                case Keys.W: {
                    // Ctrl+W is left to closeMenuItem, whose shortcut runs on key down. Leave kinds
                    // are set only when Control is not held: Shift gives URLOP and a plain W gives
                    // URLOP_WYCHOWAWCZY.
                    if(e.Control) {
                        // closeMenuItem's shortcut runs ApplyMonthView on key down.
                    }
                    if(calendarView != null) {
                        if(e.Shift && !e.Control) {
                            calendarView.SelectLeaveType(AbsenceKind.URLOP);
                        } else if(!e.Shift && !e.Control) {
                            calendarView.SelectLeaveType(AbsenceKind.URLOP_WYCHOWAWCZY);
                        }
                    }
                    break;
                }

                // wpisanie zwolnienia lekarskiego
                case Keys.C:
                if(calendarView != null && e.Shift) {
                    calendarView.SelectLeaveType(AbsenceKind.CHOROBOWE);
                }
                break;

                // kody 'T' dodatkowy urlop
                case Keys.T:
                if(calendarView != null && e.Shift) {
                    calendarView.SelectLeaveType(AbsenceKind.DOD_URLOP);
                }
                break;

                // kod 'B' urlop bezpłatny
                // kod 'B#' przydzielenie wolnego na czas badań
                case Keys.B: {

                    if(calendarView != null) {
                        if(e.Shift) {
                            calendarView.SelectLeaveType(AbsenceKind.BADANIA);
                        } else {
                            calendarView.SelectLeaveType(AbsenceKind.URLOP_BEZPŁATNY);
                        }
                    }
                    break;
                }

                // kody 'O' opieka art.188 KP
                case Keys.O: {
                    if(e.Control) {
                        // openMenuItem's shortcut runs OpenDocumentClick on key down.
                    }
                    if(calendarView != null) {
                        if(e.Shift) {
                            calendarView.SelectLeaveType(AbsenceKind.CareLeave);
                        } else {
                            calendarView.SelectLeaveType(AbsenceKind.URLOP_OKOLICZNOŚCIOWY);
                        }
                    }
                    break;
                }

                // kod D dyżur, ew. z Shift też dyżur płatny
                case Keys.D: {
                    if(calendarView != null) {
                        if(e.Shift) {
                            calendarView.SelectLeaveType(AbsenceKind.DYZUR_PLATNY);
                        } else {
                            calendarView.SelectLeaveType(AbsenceKind.OnCall);
                        }
                    }
                    break;
                }

                // nieobecność nieusprawiedliwiona
                case Keys.N: {
                    if(e.Control) {
                        // newMenuItem's shortcut runs NewDocumentClick on key down.
                    }
                    if(calendarView != null) {
                        if(e.Shift) {
                            calendarView.SelectLeaveType(AbsenceKind.NIEOBECNOŚĆ);
                        } else {
                            calendarView.SelectLeaveType(AbsenceKind.NIEOBECNOŚĆ_USPRAWIEDLIWIONA);
                        }
                    }
                    break;
                }

                // wolne za sobotę | szkolenie, ew. z Control zapis grafiku
                case Keys.S: {
                    // Ctrl+Shift+S and Ctrl+S are left to saveAsMenuItem and saveFileMenuItem,
                    // whose shortcuts run on key down. The code changes only when Control is not
                    // held, so saving never alters the selection.
                    if(e.Control && e.Shift) {
                        // saveAsMenuItem's shortcut runs SaveAsClick on key down.
                    } else if(e.Control) {
                        // saveFileMenuItem's shortcut runs SaveClick on key down.
                    }
                    if(calendarView != null) {
                        if(e.Shift && !e.Control) {
                            calendarView.SelectLeaveType(AbsenceKind.SZKOLENIE);
                        } else if(!e.Shift && !e.Control) {
                            calendarView.SelectLeaveType(AbsenceKind.WOLNE_ZA_SOBOTE);
                        }
                    }
                    break;
                }

                // urlop na żądanie
                case Keys.Z: {
                    // Ctrl+Shift+Z and Ctrl+Z are left to redoMenuItem and undoMenuItem, whose
                    // shortcuts run on key down. Only a plain Z sets the leave kind; Shift+Z alone
                    // does nothing.
                    if(e.Control && e.Shift) {
                        // redoMenuItem's shortcut runs RedoClick on key down.
                    } else if(e.Control) {
                        // undoMenuItem's shortcut runs UndoClick on key down.
                    }
                    if(calendarView != null && !e.Shift && !e.Control) {
                        calendarView.SelectLeaveType(AbsenceKind.URLOP_NA_ŻĄDANIE);
                    }
                    break;
                }

                // urlop macierzyński
                case Keys.M: {
                    // M with Shift does nothing. Control does not block this kind.
                    if(calendarView != null && !e.Shift) {
                        calendarView.SelectLeaveType(AbsenceKind.URLOP_MACIERZYŃSKI);
                    }
                    break;
                }

                // wolne za niedzielę
                case Keys.X: {
                    if(calendarView != null && !e.Shift && !e.Control) {
                        calendarView.SelectLeaveType(AbsenceKind.WOLNE_ZA_NIEDZIELE);
                    }
                    break;
                }

                // kod WYLOT -
                case Keys.OemMinus: {
                    if(calendarView != null && !e.Shift) {
                        calendarView.SelectLeaveType(AbsenceKind.WYLOT);
                    }
                    break;
                }

                // kod ZAPYTAJNIK ?
                case Keys.OemQuestion: {
                    if(calendarView != null && e.Shift) {
                        calendarView.SelectLeaveType(AbsenceKind.ZAPYTAJNIK);
                    }
                    break;
                }

                // kod NIC (spacja)
                case Keys.Space: {
                    // Space sets None2 whatever modifiers are held.
                    if(calendarView != null) {
                        calendarView.SelectLeaveType(AbsenceKind.None2);
                    }
                    break;
                }

                // Plain digits 1 to 9 and 0 select hours 1 to 10, and Control adds ten (11 to 20).
                // Shift on 1 to 4 selects 21 to 24. On 5 to 0, Shift selects the same hour as
                // Control (15 to 20), so the highest hour reachable is 24.
                case Keys.D1: {
                    if(calendarView != null) {
                        if(e.Shift) {
                            calendarView.SelectHour(21);
                        } else if(e.Control) {
                            calendarView.SelectHour(11);
                        } else {
                            calendarView.SelectHour(1);
                        }
                    }
                    break;
                }

                case Keys.D2: {
                    if(calendarView != null) {
                        if(e.Shift) {
                            calendarView.SelectHour(22);
                        } else if(e.Control) {
                            calendarView.SelectHour(12);
                        } else {
                            calendarView.SelectHour(2);
                        }
                    }
                    break;
                }

                case Keys.D3: {
                    if(calendarView != null) {
                        if(e.Shift) {
                            calendarView.SelectHour(23);
                        } else if(e.Control) {
                            calendarView.SelectHour(13);
                        } else {
                            calendarView.SelectHour(3);
                        }
                    }
                    break;
                }

                case Keys.D4: {
                    if(calendarView != null) {
                        if(e.Shift) {
                            calendarView.SelectHour(24);
                        } else if(e.Control) {
                            calendarView.SelectHour(14);
                        } else {
                            calendarView.SelectHour(4);
                        }
                    }
                    break;
                }

                case Keys.D5: {
                    if(calendarView != null) {
                        if(e.Shift) {
                            calendarView.SelectHour(15);
                        } else if(e.Control) {
                            calendarView.SelectHour(15);
                        } else {
                            calendarView.SelectHour(5);
                        }
                    }
                    break;
                }

                case Keys.D6: {
                    if(calendarView != null) {
                        if(e.Shift) {
                            calendarView.SelectHour(16);
                        } else if(e.Control) {
                            calendarView.SelectHour(16);
                        } else {
                            calendarView.SelectHour(6);
                        }
                    }
                    break;
                }

                case Keys.D7: {
                    if(calendarView != null) {
                        if(e.Shift) {
                            calendarView.SelectHour(17);
                        } else if(e.Control) {
                            calendarView.SelectHour(17);
                        } else {
                            calendarView.SelectHour(7);
                        }
                    }
                    break;
                }

                case Keys.D8: {
                    if(calendarView != null) {
                        if(e.Shift) {
                            calendarView.SelectHour(18);
                        } else if(e.Control) {
                            calendarView.SelectHour(18);
                        } else {
                            calendarView.SelectHour(8);
                        }
                    }
                    break;
                }

                case Keys.D9: {
                    if(calendarView != null) {
                        if(e.Shift) {
                            calendarView.SelectHour(19);
                        } else if(e.Control) {
                            calendarView.SelectHour(19);
                        } else {
                            calendarView.SelectHour(9);
                        }
                    }
                    break;
                }

                case Keys.D0: {
                    if(calendarView != null) {
                        if(e.Shift) {
                            calendarView.SelectHour(20);
                        } else if(e.Control) {
                            calendarView.SelectHour(20);
                        } else {
                            calendarView.SelectHour(10);
                        }
                    }
                    break;
                }

                // Number-pad keys have no Shift variant. Control adds ten, so Ctrl+NumPad0 selects
                // 20.
                case Keys.NumPad1: {
                    if(calendarView != null) {
                        if(e.Control) {
                            calendarView.SelectHour(11);
                        } else {
                            calendarView.SelectHour(1);
                        }
                    }
                    break;
                }

                case Keys.NumPad2: {
                    if(calendarView != null) {
                        if(e.Control) {
                            calendarView.SelectHour(12);
                        } else {
                            calendarView.SelectHour(2);
                        }
                    }
                    break;
                }

                case Keys.NumPad3: {
                    if(calendarView != null) {
                        if(e.Control) {
                            calendarView.SelectHour(13);
                        } else {
                            calendarView.SelectHour(3);
                        }
                    }
                    break;
                }

                case Keys.NumPad4: {
                    if(calendarView != null) {
                        if(e.Control) {
                            calendarView.SelectHour(14);
                        } else {
                            calendarView.SelectHour(4);
                        }
                    }
                    break;
                }

                case Keys.NumPad5: {
                    if(calendarView != null) {
                        if(e.Control) {
                            calendarView.SelectHour(15);
                        } else {
                            calendarView.SelectHour(5);
                        }
                    }
                    break;
                }

                case Keys.NumPad6: {
                    if(calendarView != null) {
                        if(e.Control) {
                            calendarView.SelectHour(16);
                        } else {
                            calendarView.SelectHour(6);
                        }
                    }
                    break;
                }

                case Keys.NumPad7: {
                    if(calendarView != null) {
                        if(e.Control) {
                            calendarView.SelectHour(17);
                        } else {
                            calendarView.SelectHour(7);
                        }
                    }
                    break;
                }

                case Keys.NumPad8: {
                    if(calendarView != null) {
                        if(e.Control) {
                            calendarView.SelectHour(18);
                        } else {
                            calendarView.SelectHour(8);
                        }
                    }
                    break;
                }

                case Keys.NumPad9: {
                    if(calendarView != null) {
                        if(e.Control) {
                            calendarView.SelectHour(19);
                        } else {
                            calendarView.SelectHour(9);
                        }
                    }
                    break;
                }

                case Keys.NumPad0: {
                    if(calendarView != null) {
                        if(e.Control) {
                            calendarView.SelectHour(20);
                        } else {
                            calendarView.SelectHour(10);
                        }
                    }
                    break;
                }

                // eksport grafiku
                case Keys.E: {
                    // Ctrl+E is left to editMenuItem, whose shortcut runs on key down whether a
                    // calendar view is open or not; nothing is done here.
                    if(calendarView == null && e.Control) {
                        // editMenuItem's shortcut runs EditClick on key down.
                    }
                    break;
                }

                // pomoc
                case Keys.F1: {
                    // helpTopicsMenuItem's shortcut runs ShowHelpTopics on key down.
                    break;
                }

                // wyjście z programu
                case Keys.F4: {
                    // Alt+F4 is left to exitMenuItem, whose shortcut runs on key down; nothing is
                    // done here, with Alt or without.
                    if(e.Alt) {
                        // exitMenuItem's shortcut runs ExitClick on key down.
                    }
                    break;
                }

            }
            // ActiveMdiChild is read again after the switch, so a window focused by PageUp or
            // PageDown is the one passed here.
            ActivateMdiChild(ActiveMdiChild);
        }
    }

    /// <summary>
    ///   Dodaje bieżący dokument karty do okna, w którym jest ona wyświetlana.
    /// </summary>
    private void ReloadChildForm(ScheduleControl schedule) {

        if(schedule != null) {
            var form = (MainForm4)schedule.ParentForm;
            if(form != null) {
                form.AddCurrentDocument();
            }
        }
    }

    /// <summary>
    ///   Obsługa poleceń zgłaszanych przez karty grafiku.
    /// </summary>
    private void OnCommandRequested(object sender, ChangeArgs e) {
        // The type of sender depends on the kind. It is a ScheduleControl for ZMIANA, Przywroc,
        // Podmien, Wytnij, Ponow and Wstaw, and a GridCell for WstawOstatnie; any other type makes the cast
        // throw. UpdateMenuState runs after every kind, including kinds not listed.
        switch (e.GetKind()) {

            // zmiana karty: jej stan trafia do historii okna
            case ChangeKind.ZMIANA:
                ReloadChildForm((ScheduleControl)sender);
                break;

            // przywracanie karty
            case ChangeKind.Przywroc: {
                var schedule = (ScheduleControl)sender;
                // The window is reloaded before statuses and preview are refreshed, so those read
                // the restored document.
                ReloadChildForm(schedule);
                // odświeżenie wyświetlania statusów kart
                RefreshChildStatuses();
                // odświeżenie podglądu
                if(schedule.Parent != null) {
                    // The preview is refreshed only when the card is placed in a container. It is
                    // keyed by the card's grandparent and its text.
                    RefreshPreview(schedule.Parent.Parent, schedule.ToString());
                }
                FocusSchedule(schedule);
                break;
            }

            // wstawienie wymienionych dni
            case ChangeKind.Wstaw: {
                if(currentMonth != null) {
                    var document = (ScheduleControl)sender;
                    var selectedDay = document.GetSelectedDay();
                    // A value of -1 means no day is selected, and then nothing is inserted.
                    if(selectedDay > -1) {
                        InsertDays(document.GetEmployeeName(selectedDay), document.GetSchedule().GetDate());
                    }
                }
                break;
            }

            // wstawienie ostatnio wymienionych dni do 'odpowiedniej' karty
            case ChangeKind.WstawOstatnie: {
                var cell = (GridCell)sender;
                InsertLastDays(cell);
                break;
            }

            // wstawienie bieżącej roboczej listy dni
            // do 'odpowiedniej' karty
            case ChangeKind.Wklej: {
                if(currentMonth != null) {
                    PasteDays(currentMonth.GetTitle());
                }
                break;
            }

            // wstawienie roboczej listy dni
            // +przywrócenie poprzedniego stanu karty
            case ChangeKind.Podmien: {
                if(currentMonth != null) {
                    // Pasting comes before the restore, so the working list is applied before the
                    // card returns to its earlier state.
                    PasteDays(currentMonth.GetTitle());
                }

                RestoreChild((ScheduleControl)sender);
                break;
            }

            case ChangeKind.Wytnij: {
                // Navigation stays enabled only while the card's month view is valid.
                SetNavigationEnabled(((ScheduleControl)sender).IsMonthViewValid());
                break;
            }

            // ponowne zaznaczenie tych samych
            // komórek na aktywnej karcie
            case ChangeKind.Ponow: {
                var schedule = (ScheduleControl)sender;
                RefreshPreview(schedule.Parent.Parent, schedule.ToString());
                RefreshChildStatuses();
                break;
            }
        }

        UpdateMenuState(this);
    }

    /// <summary>
    ///   Zmiana kodu oznaczenia dla wszystkich zaznaczonych dni
    /// </summary>
    private void ApplyLeaveKind(object sender, AbsenceKind kind) {
        // Only the listed kinds are applied as a range. Other kinds, such as OnCall or SZKOLENIE,
        // are ignored here.
        switch (kind) {

            case AbsenceKind.URLOP:
            case AbsenceKind.CHOROBOWE:
            case AbsenceKind.DOD_URLOP:
            case AbsenceKind.BADANIA:
            case AbsenceKind.CareLeave:
            case AbsenceKind.WYLOT:
            case AbsenceKind.URLOP_WYCHOWAWCZY:
            case AbsenceKind.URLOP_MACIERZYŃSKI:
            case AbsenceKind.URLOP_BEZPŁATNY: {
                if(calendarView != null) {
                    // The kind is set before ApplyRangeEdit, so the range edit runs with the kind
                    // just chosen.
                    calendarView.CheckLeaveType(kind);
                    calendarView.ApplyRangeEdit();
                }
                break;
            }
        }
    }

    /// <summary>
    ///   Usunięcie zaznaczonych dni.
    /// </summary>
    private void ClearCalendarSelection(object sender) {
        if(calendarView != null) {
            calendarView.ResetSelectedCell();
        }
    }

    /// <summary>
    ///   Usunięcie zaznaczonych dni z sumowaniem.
    /// </summary>
    private void RemoveSelectedLeave(object sender) {
        if(calendarView != null) {
            calendarView.BlockRange();
        }
    }

    /// <summary>
    ///   Usunięcie zaznaczonych dni.
    /// </summary>
    private void ResetCalendarView(object sender) {
        if(calendarView != null) {
            calendarView.DeleteSelected();
        }
    }

    /// <summary>
    ///   Po zmianie położenia okna zapamiętanie go na dysku.
    /// </summary>
    private void SaveWindowLeft(object sender, EventArgs e) {

        // The position is stored only when remembering window bounds is on. sender must be a Form.
        if(rememberWindowBounds) {
            var location = ((Form)sender).Location;
            WindowLayouts.EditorLeft(location.X);
            WindowLayouts.EditorTop(location.Y);
        }
    }

    /// <summary>
    ///   Po zmianie wymiarów okna zapamiętanie ich na dysku.
    /// </summary>
    private void SaveWindowSize(object sender, EventArgs e) {
        if(rememberWindowBounds) {
            var size = ((Form)sender).Size;
            WindowLayouts.EditorWidth(size.Width);
            WindowLayouts.EditorHeight(size.Height);
        }
    }

    /// <summary>
    ///   Utworzenie dokumentu PDF z aktywnego grafiku.
    /// </summary>
    /// <param name="schedules">
    ///   Tablica z referencjami do dokumentu/ów
    ///   grafiku.
    /// </param>
    private void ExportMultipleToPdf(ScheduleControl[] schedules) {

        using(saveDialog = new SaveFileDialog()) {
            // schedules must hold at least one card, or indexing throws. The file name is built
            // from the first card only.
            var first = schedules[0];
            var rowName = first.GetEmployeeName(0);
            // The name is the row name, the lowercased schedule name and the year, joined by dots.
            // DefaultExt adds ".pdf" when the user leaves out an extension.
            var fileName = rowName + "." + first.GetScheduleName().ToLower() + "." + first.GetYear();

            saveDialog.FileName = fileName;
            saveDialog.Title = "Eksport grafiku do pliku PDF";
            saveDialog.DefaultExt = "pdf";
            saveDialog.Filter = "Dokumenty PDF (*.pdf)|*.pdf";

            if(saveDialog.ShowDialog(this) == DialogResult.OK) {
                var path = saveDialog.FileName;
                var colorEnabled = true;
                var pageSize = PdfSharp.PageSize.A4;

                using(var options = new PrintOptionsDialog()) {
                    // Cancelling the options keeps A4, but the colour setting is still read from
                    // the dialog.
                    if(options.ShowDialog() == DialogResult.OK) {
                        pageSize = options.GetPageSize();
                    } else {
                        pageSize = PdfSharp.PageSize.A4;
                    }
                    colorEnabled = options.IsColorEnabled();
                }

                var document = new PdfScheduleDocument(schedules, pageSize, colorEnabled);
                // The job returned by CreateReportJob already has its progress and result handlers
                // attached before Run.
                var job = CreateReportJob(document);
                job.Run(path);
            }
        }
    }

    /// <summary>
    ///   Utworzenie dokumentu PDF z aktywnego grafiku.
    /// </summary>
    /// <param name="document">
    ///   Referencja do dokumentu grafiku.
    /// </param>
    private void ExportSingleToPdf(ScheduleControl document) {

        using(saveDialog = new SaveFileDialog()) {
            // This uses the same naming as the multi-card export, but starts with the owner name
            // instead of the row name.
            var fileName = document.GetName() + "." + document.GetScheduleName().ToLower() + "." + document.GetYear();
            saveDialog.FileName = fileName;
            saveDialog.Title = "Eksport grafiku do pliku PDF";
            saveDialog.DefaultExt = "pdf";
            saveDialog.Filter = "Dokumenty PDF (*.pdf)|*.pdf";

            if(saveDialog.ShowDialog(this) == DialogResult.OK) {
                var path = saveDialog.FileName;
                var colorEnabled = true;
                var pageSize = PdfSharp.PageSize.A4;

                using(var options = new PrintOptionsDialog()) {
                    if(options.ShowDialog() == DialogResult.OK) {
                        pageSize = options.GetPageSize();
                    } else {
                        pageSize = PdfSharp.PageSize.A4;
                    }
                    colorEnabled = options.IsColorEnabled();
                }

                var builder = new SchedulePdfBuilder(document, pageSize, colorEnabled);
                var job = CreateReportJob(builder);
                job.Run(path);
            }
        }
    }

    /// <summary>
    ///   Wyświetla komunikat w oknie dialogowym.
    /// </summary>
    /// <param name="message">
    ///   Treść komunikatu.
    /// </param>
    /// <param name="severity">
    ///   Sposób wyświetlania komunikatu:
    ///   <list type="bullet">
    ///     <item>
    ///       <term>0</term>
    ///       <description>informacja;</description>
    ///     </item>
    ///     <item>
    ///       <term>1</term>
    ///       <description>ostrzeżenie;</description>
    ///     </item>
    ///     <item>
    ///       <term>2</term>
    ///       <description>błąd aplikacji.</description>
    ///     </item>
    ///   </list>
    /// </param>
    private void ShowMessage(string message, MessageSeverity severity) {
        MessageBoxIcon icon;

        // Any severity other than Error or Warning shows the information icon.
        switch (severity) {
            case MessageSeverity.Error: {
                icon = MessageBoxIcon.Error;
                break;
            }
            case MessageSeverity.Warning: {
                icon = MessageBoxIcon.Warning;
                break;
            }
            default: {
                icon = MessageBoxIcon.Information;
                break;
            }
        }

        MessageBoxHelper.Show(this, FormStartPosition.CenterParent,
          message, "Zaaert kart imię i nazwisko",
          MessageBoxButtons.OK, icon
        );
    }

    /// <summary>
    ///   Utworzenie zadania generowania dokumentu
    ///   wraz z obsługą powiadomień o jego postępie.
    /// </summary>
    /// <param name="report">
    ///   Generowany dokument.
    /// </param>
    private AsyncRecipientWorker CreateReportJob(PdfReportBase report) {
        // All four handlers are attached before the worker is returned, so the caller runs a fully
        // wired job.
        var worker = new AsyncRecipientWorker(report);
        worker.AddStartedHandler(new AsyncRecipientWorker.StartedHandler(ShowProgressOverlay));
        worker.AddProgressHandler(new AsyncRecipientWorker.ProgressHandler(ReportJobProgress));
        worker.AddCompletedHandler(new AsyncRecipientWorker.CompletedHandler(HideProgressOverlay));
        // Messages from the job are shown through ShowMessage, with its icon chosen by severity.
        worker.AddResultHandler(new ErrorHandler2(ShowMessage));
        return worker;
    }

    /// <summary>
    ///   Wyświetlenie paska postępu po uruchomieniu zadania.
    /// </summary>
    private void ShowProgressOverlay() {
        // The value is reset to 0 before showing, so the last value of a previous job is not
        // displayed.
        progressOverlay.SetValue(0);
        progressOverlay.Visible = true;
    }

    /// <summary>
    ///   Aktualizacja paska postępu.
    /// </summary>
    private void ReportJobProgress(AsyncRecipientWorker worker, int progress) {
        progressOverlay.SetValue(progress);
    }

    /// <summary>
    ///   Ukrycie paska postępu.
    /// </summary>
    private void HideProgressOverlay() {
        progressOverlay.Visible = false;
    }

    /// <summary>
    ///   Sprawdza, czy użytkownik nie wprowadził żadnych zmian
    ///   nie zachowanych na dysk.
    /// </summary>
    private bool HasUnsavedChildren() {
        var allSaved = true;

        // With no child collection, nothing counts as unsaved.
        if(MdiChildren == null) {
            return true;
        }

        // The loop stops at the first modified card. Windows without a document count as saved,
        // and every child must be a MainForm4.
        foreach (var form in MdiChildren) {
            var schedule = ((MainForm4)form).GetDocument();
            if(schedule != null) {
                if(schedule.IsModified()) {
                    allSaved = false;
                    break;
                }
            }
        }
        return allSaved;
    }

    /// <summary>
    ///   Wymuszenie obliczenia grafika na jednej karcie.
    /// </summary>
    /// <param name="schedule">
    ///   Karta, na której zostanie
    ///   przeprowadzona operacja.
    /// </param>
    private void ExportChild(ScheduleControl schedule) {
        // Only a modified card is submitted. Statuses are refreshed right after submitting, not
        // after the calculation finishes.
        if(schedule != null && schedule.IsModified()) {
            var schedules = new List<ScheduleControl>(1);
            schedules.Add(schedule);
            ExportChildren(schedules);
            RefreshChildStatuses();
        }
    }

    /// <summary>
    ///   Wymuszenie przeliczenia wszystkich aktywnych kart.
    /// </summary>
    private void ExportPendingChildren() {

        var count = MdiChildren.Length;
        var schedules = new List<ScheduleControl>(count);

        foreach (var form in MdiChildren) {
            var schedule = ((MainForm4)form).GetDocument();
            if(schedule != null) {
                // Cards whose busy flag is set are left out.
                if(schedule.IsModified() && !schedule.IsBusyFlag()) {
                    schedules.Add(schedule);
                }
            }
        }

        ExportChildren(schedules);
        RefreshChildStatuses();
    }

    /// <summary>
    ///   Przeliczenie aktywnych karty sąsiadujących miesięcy
    ///   do bieżącego (poprzedni, bieżący, następny).
    /// </summary>
    /// <param name="date">
    ///   Data karty, według której liczone będą sąsiednie
    ///   miesiące.
    /// </param>
    /// <param name="owner">
    ///   Właściciel kart, które nie będą przeliczane.
    /// </param>
    private void ExportMonth(DateTime date, string owner) {

        // The date is normalized to the first day of the month. AddMonths crosses years, so
        // December gives January of the next year as the following month.
        var month = new DateTime(date.Year, date.Month, 1);
        var previousMonth = month.AddMonths(-1);
        var nextMonth = month.AddMonths(1);

        var count = MdiChildren.Length;
        var schedules = new List<ScheduleControl>(count);

        // przeliczanie karty poprzedniego miesiąca
        var previous = GetChildrenInMonth(previousMonth);
        if(previous.Count > 0) {
            schedules.AddRange(previous);
        }

        // przeliczanie karty miesiąca wskazanego w argumencie date
        var current = GetChildrenInMonthExcept(month, owner);
        if(current.Count > 0) {
            schedules.AddRange(current);
        }

        // przeliczanie karty następnego miesiąca
        var next = GetChildrenInMonth(nextMonth);
        if(next.Count > 0) {
            schedules.AddRange(next);
        }

        // Statuses are refreshed only when at least one card was submitted.
        if(schedules.Count > 0) {
            ExportChildren(schedules);
            RefreshChildStatuses();
        }
    }

    /// <summary>
    ///   Wyszukanie zmienionych aktywnych kart dla wskazanego miesiąca.
    /// </summary>
    /// <param name="date">
    ///   Data, której odpowiadający miesiąc będzie przeliczany.
    /// </param>
    private List<ScheduleControl> GetChildrenInMonth(DateTime date) {

        var count = MdiChildren.Length;
        var schedules = new List<ScheduleControl>(count);

        foreach (var form in MdiChildren) {
            var schedule = ((MainForm4)form).GetDocument();
            if(schedule != null) {
                if(schedule.GetYear() == date.Year && schedule.GetMonth() == date.Month) {
                    // Only modified cards that are not busy are returned.
                    if(schedule.IsModified() && !schedule.IsBusyFlag()) {
                        schedules.Add(schedule);
                    }
                }
            }
        }
        return schedules;
    }

    /// <summary>
    ///   Wyszukanie zmienionych aktywnych kart dla wskazanego miesiąca
    ///   z wykluczeniem kart wskazanego właściciela.
    /// </summary>
    /// <param name="date">
    ///   Data, której odpowiadający miesiąc będzie przeliczany.
    /// </param>
    /// <param name="owner">
    ///   Właściciel kart, które nie będą przeliczane.
    /// </param>
    private List<ScheduleControl> GetChildrenInMonthExcept(DateTime date,
      string owner) {

        var count = MdiChildren.Length;
        var schedules = new List<ScheduleControl>(count);

        foreach (var form in MdiChildren) {
            var schedule = ((MainForm4)form).GetDocument();
            if(schedule != null) {
                if(schedule.GetYear() == date.Year && schedule.GetMonth() == date.Month) {
                    if(schedule.IsModified() && !schedule.IsBusyFlag()) {
                        // The != operator on strings is an ordinal, case-sensitive comparison.
                        if(schedule.GetName() != owner) {
                            schedules.Add(schedule);
                        }
                    }
                }
            }
        }

        return schedules;
    }

    /// <summary>
    ///   Przeliczenie zawartości grafiku.
    /// </summary>
    private void ExportChildren(List<ScheduleControl> schedules) {
        if(schedules != null) {
            if(schedules.Count > 0) {
                var notifier = new ReportNotifier();
                // The handler is attached before ProcessBatch, so the completion reaches
                // OnExportCompleted whenever it is raised.
                notifier.Subscribe(new JobCompletedHandler(OnExportCompleted));
                // The counter is raised before processing starts and lowered once in
                // OnExportCompleted. Each increment must be matched by exactly one completion, or
                // the counter stays raised. A null or empty list returns without touching the
                // counter.
                ParallelProcessor.InstanceCount++;
                notifier.ProcessBatch(schedules);
            }
        }
    }

    /// <summary>
    ///   Przeliczenie grafiku jednej karty.
    /// </summary>
    /// <param name="schedule">
    ///   Karta, która zostanie przeliczona.
    /// </param>
    private void ScheduleChildExport(ScheduleControl schedule) {
        if(schedule != null) {
            var notifier = new ReportNotifier();
            notifier.Subscribe(new JobCompletedHandler(OnExportCompleted));
            // This pairs with the decrement in OnExportCompleted, as in ExportChildren.
            ParallelProcessor.InstanceCount++;
            notifier.ProcessSingle(schedule);
        }
    }

    /// <summary>
    ///   Zakończenie procesu przeliczania grafiku.
    /// </summary>
    /// <param name="task">
    ///   Referencja do uruchamianego procesu.
    /// </param>
    /// <param name="result">
    ///   Wynik przeliczania wszystkich Kart.
    /// </param>
    private void OnExportCompleted(BackgroundTaskBase task,
      RecordGroup result) {

        // The decrement comes first, so it happens before any message box is shown.
        ParallelProcessor.InstanceCount--;

        var records = result.Records;
        var allActive = true;

        // Every active record has its window's playlist reset. The record's ParentForm must be a
        // MainForm4, or the cast throws.
        foreach (var record in records) {
            if(!record.IsActive) {
                allActive = false;
            } else {
                var form = (MainForm4)record.Record.ParentForm;
                form.ResetPlaylist();
            }
        }

        if(!allActive) {

            // Statuses are refreshed before the message box, so the failed cards are already
            // marked while it is open.
            RefreshChildStatuses();

            // Only the first inactive record is reported. The break stops after one message box
            // even when several cards failed.
            foreach (var record in records) {
                if(!record.IsActive) {
                    var reason = record.Label;
                    var message = new StringBuilder(128);
                    message.AppendLine("Nie znaleziono poprawnego rozwiązania");
                    // The extra line about the monthly working-time allowance is added only when
                    // the record's label contains this phrase. The search is culture-sensitive.
                    var position = reason.IndexOf("wymiaru czasu pracy");
                    if(position >= 0) {
                        message.AppendLine("przydzielenia pracownikom miesięcznego wymiaru czasu pracy");
                    }
                    message.AppendLine();
                    message.Append("Powód: ").Append(reason);

                    MessageBoxHelper.Show(this, FormStartPosition.CenterParent,
                      message.ToString(), "Przydział wymiaru czasu pracy",
                      MessageBoxButtons.OK, MessageBoxIcon.Error
                    );

                    break;
                }
            }
        }
    }

    /// <summary>
    ///   Dodaje pozycję do listy ostatnio otwieranych grafików.
    /// </summary>
    /// <param name="label">
    ///   Opis pozycji.
    /// </param>
    /// <param name="date">
    ///   Miesiąc grafiku.
    /// </param>
    private void AddLeaveEntry(string label, DateTime date) {
        // The menu is rebuilt at once, so it always matches the stored list.
        displayState.AddEntry(date, label);
        RebuildRecentMenu();
    }

    /// <summary>
    ///   Zmienia opis pozycji na liście ostatnio otwieranych grafików.
    /// </summary>
    /// <param name="oldLabel">
    ///   Dotychczasowy opis pozycji.
    /// </param>
    /// <param name="newLabel">
    ///   Nowy opis pozycji.
    /// </param>
    private void AddLeaveByLabel(string oldLabel, string newLabel) {
        // Every entry with the old label is renamed, and then the menu is rebuilt.
        displayState.RenameEntries(oldLabel, newLabel);
        RebuildRecentMenu();
    }

    /// <summary>
    ///   Usuwa pozycje z listy ostatnio otwieranych grafików.
    /// </summary>
    /// <param name="label">
    ///   Opis usuwanych pozycji.
    /// </param>
    private void AddLeaveToday(string label) {
        // Every entry with this label is removed, whatever its month.
        displayState.RemoveEntries(label);
        RebuildRecentMenu();
    }

    /// <summary>
    ///   Usuwa pozycję podanego grafiku z listy ostatnio otwieranych grafików.
    /// </summary>
    /// <param name="label">
    ///   Opis pozycji.
    /// </param>
    /// <param name="year">
    ///   Rok grafiku.
    /// </param>
    /// <param name="month">
    ///   Miesiąc grafiku.
    /// </param>
    private void AddMonthLeave(string label, int year, int month) {
        // The entry is matched by its label and the first day of the given month.
        displayState.RemoveEntry(new DateTime(year, month, 1), label);
        RebuildRecentMenu();
    }

    /// <summary>
    ///   Uzupełnia listę ostatnio otwieranych grafików
    ///   w menu.
    /// </summary>
    private void RebuildRecentMenu() {

        // The menu is cleared first, so a rebuild never duplicates items. With no state or no
        // entries it stays empty and disabled.
        recentFilesMenu.DropDownItems.Clear();

        if(displayState == null || displayState.GetCount() == 0) {
            recentFilesMenu.Enabled = false;
            return;
        }

        // The loop reads the count again on each pass, so entries must not change while the menu
        // is built.
        for (byte i = 0; i < displayState.GetCount(); i++) {
            var entry = displayState.GetEntry(i);

            // tworzenie odpowiedniej etykiety w menu programu
            var text = new StringBuilder(128);
            text.Append(entry.GetCreated().Year.ToString());
            text.Append('-');
            // The month is padded to two digits, so month 3 appears as "03" in the "year-month -
            // label" text.
            if(entry.GetCreated().Month < 10) {
                text.Append('0');
            }
            text.Append(entry.GetCreated().Month.ToString());
            text.Append(" - ");
            text.Append(entry.GetLabel());
            var item = new System.Windows.Forms.ToolStripMenuItem(text.ToString(), null, RecentFileMenuItemClick);

            // przypisanie danych do wywołania po wybraniu w menu
            var page = new CalendarPage(entry.GetLabel(),
              (short)entry.GetCreated().Year,
              (byte)entry.GetCreated().Month
            );

            // The page on Tag keeps the entry's label, year and month with its menu item.
            item.Tag = page;

            // dodanie pozycji na górę menu
            recentFilesMenu.DropDownItems.Insert(0, item);
        }

        recentFilesMenu.Enabled = true;
    }

    /// <summary>
    ///   Otwarcie grafików wskazanego roku.
    /// </summary>
    /// <param name="owner">
    ///   Właściciel otwieranych grafików.
    /// </param>
    /// <param name="year">
    ///   Rok kalendarzowy.
    /// </param>
    private void ScanYearRecords(string owner, int year) {

        // zliczanie ilości grafików z szukanym roczniku
        // i właścicielem
        var openCount = 0;
        var loadedCount = 0;

        // This loads months 1 to 12 one at a time. Months already open are counted but not loaded
        // again, and loadedCount counts only successful opens.
        for (byte month = 1; month < 13; month++) {
            var date = new DateTime(year, month, 1);
            if(FindOpenChild(owner, date) != null) {
                ++openCount;
            } else {
                if(TryOpenDocument(owner, (ushort)year, month)) {
                    ++loadedCount;
                }
            }
        }

        ShowReportMessage(owner, year, openCount, loadedCount);
    }

    /// <summary>
    ///   Równoległe otwarcie grafików wskazanego roku
    ///   z pominięciem grafików już otwartych.
    /// </summary>
    /// <param name="owner">
    ///   Nazwa właściciela (komórki organizacyjnej) grafików.
    /// </param>
    /// <param name="year">
    ///   Rok kalendarzowy otwieranego okresu.
    /// </param>
    private void ParallelScanYear(string owner, int year) {

        // zliczanie ilości grafików z wskazanym rokiem
        // i właścicielem
        var openCount = 0;
        var loadedCount = 0;

        var months = new List<byte>(12);
        // Months already open are set aside on the calling thread before the parallel loop. Only
        // the remaining months are loaded.
        for (byte month = 1; month < 13; month++) {
            var date = new DateTime(year, (int)month, 1);
            if(FindOpenChild(owner, date) != null) {
                ++openCount;
            } else {
                months.Add(month);
            }
        }

        var monthCount = months.Count;
        string errorMessage = null;
        var canContinue = true;

        if(monthCount > 0) {
            var results = new ScheduleBuilder2[monthCount];

            // Parallel.ForEach returns only after every partition has finished.
            // Partitioner.Create(0, monthCount) gives each worker its own contiguous index range,
            // so each slot of results is written by exactly one worker. For that reason results
            // and months are shared without a lock, and months must not change while the loop
            // runs.
            var loopResult = Parallel.ForEach(Partitioner.Create(0, monthCount),
              (partitionRange, loopState) => {

                  for (var i = partitionRange.Item1; i < partitionRange.Item2; i++) {

                      if(!canContinue) {
                          loopState.Stop();
                          break;
                      }

                      var page = new CalendarPage(owner,
                        (short)year,
                        months[i]
                      );

                      var loaded = false;
                      // A builder is stored even when no data was loaded. Only Calculate is
                      // skipped, so every index the loop reached holds a non-null builder.
                      var builder = new ScheduleBuilder2(page, null, LoadScheduleData(ScheduleDataKind.Grafik, page, out loaded));

                      if(loaded) {
                          builder.Calculate();
                      }

                      results[i] = builder;
                  }
              });

            // Wrapping and opening windows happen here, after the loop and on the calling thread,
            // because Windows Forms controls must be created and used on the thread that owns
            // them. Walking results by index opens the windows in month order.
            if(loopResult.IsCompleted && canContinue) {
                for (var i = 0; i < results.Length; i++) {
                    if(results[i] != null) {
                        var document = WrapDocument(results[i]);
                        if(ActivateOrOpenChild(document, false)) {
                            ++loadedCount;
                        }
                    }
                }
            } else {
                MessageBoxHelper.Show(this, FormStartPosition.CenterParent,
                  errorMessage, "Przeliczanie kart",
                  MessageBoxButtons.OK, MessageBoxIcon.Error
                );
            }
        }

        ShowReportMessage(owner, year, openCount, loadedCount);
    }

    /// <summary>
    ///   Otwarcie grafików wszystkich pozycji rejestru.
    /// </summary>
    private void OnRecentFileClick() {

        var items = employeeRegistry.GetEntries();

        // The count is read once. Entries that fail to open are skipped without a message.
        for (int count = items.GetCount(), i = 0; i < count; ++i) {
            TryOpenDocument(items.GetItem(i).GetName(),
              (ushort)items.GetItem(i).GetDate().Year,
              (byte)items.GetItem(i).GetDate().Month
            );
        }
    }
}
