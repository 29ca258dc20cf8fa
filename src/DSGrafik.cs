using System;
using System.Data;
using System.Runtime.CompilerServices;

namespace Grafik
{
    /// <summary>
    /// The typed DataSet of the Firebird database (Grafik.sql). Each table class carries the name its
    /// callers use and the database table's name; columns are declared in the database's column
    /// order, because rows are also read and written by position (ItemArray, row[i]).
    /// </summary>
    public partial class DSGrafik : DataSet
    {
        /// <summary>
        /// Only these two tables belong to the DataSet. The other table classes are created and
        /// filled on their own.
        /// </summary>
        private readonly ROKDataTable rok = new ROKDataTable();
        private readonly ScheduleDataSet stanowiska = new ScheduleDataSet();

        public DSGrafik()
        {
            DataSetName = "DSGrafik";
            Tables.Add(rok);
            Tables.Add(stanowiska);
        }

        public ROKDataTable ROK
        {
            get { return rok; }
        }

        /// <summary>
        /// The positions (STANOWISKA) the dialogs list and their adapters fill.
        /// </summary>
        public ScheduleDataSet GetReportTable()
        {
            return stanowiska;
        }

        /// <summary>
        /// A table whose columns are given as "NAME Type, ..." (Type from the System namespace).
        /// </summary>
        public abstract class Table<TRow> : TypedTableBase<TRow> where TRow : Row
        {
            /// <summary>
            /// Columns are added in list order, which fixes the positions that ItemArray and row[i]
            /// use. Each entry is a name and a type separated by a single space. Example: "ROK
            /// Int16" gives a column ROK of System.Int16.
            /// </summary>
            protected Table(string name, string columns)
            {
                TableName = name;
                // Entries are split at commas, so neither names nor types may contain one.
                foreach (string column in columns.Split(','))
                {
                    string[] part = column.Trim().Split(' ');
                    // throwOnError is true, so an unknown type name throws here when the table is
                    // built.
                    Columns.Add(part[0], Type.GetType("System." + part[1], true));
                }
            }

            public TRow this[int index]
            {
                // Casts the row at that position. An index outside 0..Count-1 throws.
                get { return (TRow)Rows[index]; }
            }

            /// <summary>
            /// Same as the indexer, in method form.
            /// </summary>
            public TRow GetRow(int index)
            {
                return this[index];
            }

            public int GetCount()
            {
                return Rows.Count;
            }

            /// <summary>
            /// Tells the DataTable which row class it holds. This must agree with the class
            /// NewRowFromBuilder creates.
            /// </summary>
            protected override Type GetRowType()
            {
                return typeof(TRow);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                // NewRow comes here, so every row class needs a public constructor that takes just
                // a DataRowBuilder.
                return (TRow)Activator.CreateInstance(typeof(TRow), builder);
            }

            /// <summary>
            /// Numbered("ID_ZMIANY_", 3, "Int64") gives "ID_ZMIANY_1 Int64,ID_ZMIANY_2
            /// Int64,ID_ZMIANY_3 Int64". Numbering starts at 1 to match the row properties.
            /// </summary>
            protected static string Numbered(string prefix, int count, string type)
            {
                string[] columns = new string[count];
                for (int i = 0; i < count; i++)
                {
                    columns[i] = prefix + (i + 1) + " " + type;
                }
                return string.Join(",", columns);
            }
        }

        /// <summary>
        /// A row whose properties read and write the column of their own name. Reading a null
        /// column throws StrongTypingException, as generated typed rows do; Is...Null tells first.
        /// </summary>
        public abstract class Row : DataRow
        {
            protected Row(DataRowBuilder builder) : base(builder)
            {
            }

            /// <summary>
            /// The column is the calling property's name, so each property must be named exactly
            /// like its column. Renaming one breaks the lookup.
            /// </summary>
            protected T Get<T>([CallerMemberName] string column = null)
            {
                if (IsNull(column))
                {
                    throw new StrongTypingException("The value for column '" + column + "' in table '" + Table.TableName + "' is DBNull.", null);
                }
                // This is an unboxing cast, so T must be the column's exact type. An Int16 column
                // read as int throws InvalidCastException.
                return (T)this[column];
            }

            protected void Set(object value, [CallerMemberName] string column = null)
            {
                // null is stored as DBNull. The value-typed properties never pass null.
                this[column] = value ?? DBNull.Value;
            }
        }

        public sealed class ROKDataTable : Table<ROKRow>
        {
            public ROKDataTable() : base("ROK", "ROK Int16") { }
            public ROKRow NewROKRow() { return (ROKRow)NewRow(); }
            /// <summary>
            /// DataRowCollection.Add rejects a row that belongs to another table, so the row must
            /// come from this table's NewROKRow.
            /// </summary>
            public void AddROKRow(ROKRow row) { Rows.Add(row); }
        }

        public sealed class ROKRow : Row
        {
            public ROKRow(DataRowBuilder builder) : base(builder) { }
            /// <summary>
            /// There is no IsROKNull, so reading a row whose ROK is null throws.
            /// </summary>
            public short ROK { get { return Get<short>(); } set { Set(value); } }
        }

        public sealed class ScheduleDataSet2 : Table<DANE_ZMIANRow>
        {
            /// <summary>
            /// CZAS_PRACY is Int32 while NR_ZMIANY and ILE_PRAC are Int16. The properties below
            /// must keep those types.
            /// </summary>
            public ScheduleDataSet2() : base("DANE_ZMIAN", "ID_ZMIANY Int64, NR_ZMIANY Int16, POCZ_PRACY TimeSpan, CZAS_PRACY Int32, ILE_PRAC Int16") { }
            public DANE_ZMIANRow NewDANE_ZMIANRow() { return (DANE_ZMIANRow)NewRow(); }
        }

        public sealed class DANE_ZMIANRow : Row
        {
            public DANE_ZMIANRow(DataRowBuilder builder) : base(builder) { }
            public long ID_ZMIANY { get { return Get<long>(); } set { Set(value); } }
            public short NR_ZMIANY { get { return Get<short>(); } set { Set(value); } }
            public TimeSpan POCZ_PRACY { get { return Get<TimeSpan>(); } set { Set(value); } }
            public int CZAS_PRACY { get { return Get<int>(); } set { Set(value); } }
            public short ILE_PRAC { get { return Get<short>(); } set { Set(value); } }
        }

        public sealed class DaySchedulesTable : Table<ZMIANY_DNIARow>
        {
            /// <summary>
            /// NR_DNIA is followed directly by 24 ids, ID_ZMIANY_1 to ID_ZMIANY_24. The missing
            /// space after the comma is harmless because entries are trimmed.
            /// </summary>
            public DaySchedulesTable() : base("ZMIANY_DNIA", "ID_ZMIAN_DNIA Int64, NR_DNIA Int16," + Numbered("ID_ZMIANY_", 24, "Int64")) { }
            public ZMIANY_DNIARow NewZMIANY_DNIARow() { return (ZMIANY_DNIARow)NewRow(); }
        }

        public sealed class ZMIANY_DNIARow : Row
        {
            public ZMIANY_DNIARow(DataRowBuilder builder) : base(builder) { }
            public long ID_ZMIAN_DNIA { get { return Get<long>(); } set { Set(value); } }
            public short NR_DNIA { get { return Get<short>(); } set { Set(value); } }
            public long ID_ZMIANY_1 { get { return Get<long>(); } set { Set(value); } }
            public long ID_ZMIANY_2 { get { return Get<long>(); } set { Set(value); } }
            public long ID_ZMIANY_3 { get { return Get<long>(); } set { Set(value); } }
            public long ID_ZMIANY_4 { get { return Get<long>(); } set { Set(value); } }
            public long ID_ZMIANY_5 { get { return Get<long>(); } set { Set(value); } }
            public long ID_ZMIANY_6 { get { return Get<long>(); } set { Set(value); } }
            public long ID_ZMIANY_7 { get { return Get<long>(); } set { Set(value); } }
            public long ID_ZMIANY_8 { get { return Get<long>(); } set { Set(value); } }
            public long ID_ZMIANY_9 { get { return Get<long>(); } set { Set(value); } }
            public long ID_ZMIANY_10 { get { return Get<long>(); } set { Set(value); } }
            public long ID_ZMIANY_11 { get { return Get<long>(); } set { Set(value); } }
            public long ID_ZMIANY_12 { get { return Get<long>(); } set { Set(value); } }
            public long ID_ZMIANY_13 { get { return Get<long>(); } set { Set(value); } }
            public long ID_ZMIANY_14 { get { return Get<long>(); } set { Set(value); } }
            public long ID_ZMIANY_15 { get { return Get<long>(); } set { Set(value); } }
            public long ID_ZMIANY_16 { get { return Get<long>(); } set { Set(value); } }
            public long ID_ZMIANY_17 { get { return Get<long>(); } set { Set(value); } }
            public long ID_ZMIANY_18 { get { return Get<long>(); } set { Set(value); } }
            public long ID_ZMIANY_19 { get { return Get<long>(); } set { Set(value); } }
            public long ID_ZMIANY_20 { get { return Get<long>(); } set { Set(value); } }
            public long ID_ZMIANY_21 { get { return Get<long>(); } set { Set(value); } }
            public long ID_ZMIANY_22 { get { return Get<long>(); } set { Set(value); } }
            public long ID_ZMIANY_23 { get { return Get<long>(); } set { Set(value); } }
            public long ID_ZMIANY_24 { get { return Get<long>(); } set { Set(value); } }
        }

        public sealed class MonthSchedulesTable : Table<ZMIANY_MIESIACARow>
        {
            /// <summary>
            /// The id comes first, then 31 ids, ID_ZMIANY_DNIA_1 to ID_ZMIANY_DNIA_31, in that
            /// order for positional reads.
            /// </summary>
            public MonthSchedulesTable() : base("ZMIANY_MIESIACA", "ID_ZMIAN_MIESIACA Int64," + Numbered("ID_ZMIANY_DNIA_", 31, "Int64")) { }
            public ZMIANY_MIESIACARow NewZMIANY_MIESIACARow() { return (ZMIANY_MIESIACARow)NewRow(); }
        }

        public sealed class ZMIANY_MIESIACARow : Row
        {
            public ZMIANY_MIESIACARow(DataRowBuilder builder) : base(builder) { }
            public long ID_ZMIAN_MIESIACA { get { return Get<long>(); } set { Set(value); } }
            public long ID_ZMIANY_DNIA_1 { get { return Get<long>(); } set { Set(value); } }
            public long ID_ZMIANY_DNIA_2 { get { return Get<long>(); } set { Set(value); } }
            public long ID_ZMIANY_DNIA_3 { get { return Get<long>(); } set { Set(value); } }
            public long ID_ZMIANY_DNIA_4 { get { return Get<long>(); } set { Set(value); } }
            public long ID_ZMIANY_DNIA_5 { get { return Get<long>(); } set { Set(value); } }
            public long ID_ZMIANY_DNIA_6 { get { return Get<long>(); } set { Set(value); } }
            public long ID_ZMIANY_DNIA_7 { get { return Get<long>(); } set { Set(value); } }
            public long ID_ZMIANY_DNIA_8 { get { return Get<long>(); } set { Set(value); } }
            public long ID_ZMIANY_DNIA_9 { get { return Get<long>(); } set { Set(value); } }
            public long ID_ZMIANY_DNIA_10 { get { return Get<long>(); } set { Set(value); } }
            public long ID_ZMIANY_DNIA_11 { get { return Get<long>(); } set { Set(value); } }
            public long ID_ZMIANY_DNIA_12 { get { return Get<long>(); } set { Set(value); } }
            public long ID_ZMIANY_DNIA_13 { get { return Get<long>(); } set { Set(value); } }
            public long ID_ZMIANY_DNIA_14 { get { return Get<long>(); } set { Set(value); } }
            public long ID_ZMIANY_DNIA_15 { get { return Get<long>(); } set { Set(value); } }
            public long ID_ZMIANY_DNIA_16 { get { return Get<long>(); } set { Set(value); } }
            public long ID_ZMIANY_DNIA_17 { get { return Get<long>(); } set { Set(value); } }
            public long ID_ZMIANY_DNIA_18 { get { return Get<long>(); } set { Set(value); } }
            public long ID_ZMIANY_DNIA_19 { get { return Get<long>(); } set { Set(value); } }
            public long ID_ZMIANY_DNIA_20 { get { return Get<long>(); } set { Set(value); } }
            public long ID_ZMIANY_DNIA_21 { get { return Get<long>(); } set { Set(value); } }
            public long ID_ZMIANY_DNIA_22 { get { return Get<long>(); } set { Set(value); } }
            public long ID_ZMIANY_DNIA_23 { get { return Get<long>(); } set { Set(value); } }
            public long ID_ZMIANY_DNIA_24 { get { return Get<long>(); } set { Set(value); } }
            public long ID_ZMIANY_DNIA_25 { get { return Get<long>(); } set { Set(value); } }
            public long ID_ZMIANY_DNIA_26 { get { return Get<long>(); } set { Set(value); } }
            public long ID_ZMIANY_DNIA_27 { get { return Get<long>(); } set { Set(value); } }
            public long ID_ZMIANY_DNIA_28 { get { return Get<long>(); } set { Set(value); } }
            public long ID_ZMIANY_DNIA_29 { get { return Get<long>(); } set { Set(value); } }
            public long ID_ZMIANY_DNIA_30 { get { return Get<long>(); } set { Set(value); } }
            public long ID_ZMIANY_DNIA_31 { get { return Get<long>(); } set { Set(value); } }
        }

        public sealed class WorkPatternTable : Table<SZABLON_PRACYRow>
        {
            public WorkPatternTable() : base("SZABLON_PRACY", "ID_SZABLONU Int64, NAZWA String, TYP String, ID_ZMIANY_MIESIACA Int64, OPIS String") { }
            public SZABLON_PRACYRow NewSZABLON_PRACYRow() { return (SZABLON_PRACYRow)NewRow(); }
        }

        public sealed class SZABLON_PRACYRow : Row
        {
            public SZABLON_PRACYRow(DataRowBuilder builder) : base(builder) { }
            public long ID_SZABLONU { get { return Get<long>(); } set { Set(value); } }
            public string NAZWA { get { return Get<string>(); } set { Set(value); } }
            public string TYP { get { return Get<string>(); } set { Set(value); } }
            public long ID_ZMIANY_MIESIACA { get { return Get<long>(); } set { Set(value); } }
            public string OPIS { get { return Get<string>(); } set { Set(value); } }
        }

        public sealed class WorkTemplateTable : Table<NAZWA_SZABLONU_PRACYRow>
        {
            public WorkTemplateTable() : base("NAZWA_SZABLONU_PRACY", "ID_SZABLONU Int64, NAZWA String") { }
            public NAZWA_SZABLONU_PRACYRow NewNAZWA_SZABLONU_PRACYRow() { return (NAZWA_SZABLONU_PRACYRow)NewRow(); }
        }

        public sealed class NAZWA_SZABLONU_PRACYRow : Row
        {
            public NAZWA_SZABLONU_PRACYRow(DataRowBuilder builder) : base(builder) { }
            public long ID_SZABLONU { get { return Get<long>(); } set { Set(value); } }
            public string NAZWA { get { return Get<string>(); } set { Set(value); } }
        }

        public sealed class ScheduleRowsTable : Table<DANE_SZABLONU_PRACYRow>
        {
            /// <summary>
            /// Unlike in SZABLON_PRACY, ID_ZMIANY_MIESIACA comes before TYP here. Positional
            /// readers depend on this order.
            /// </summary>
            public ScheduleRowsTable() : base("DANE_SZABLONU_PRACY", "ID_SZABLONU Int64, NAZWA String, ID_ZMIANY_MIESIACA Int64, TYP String, OPIS String, NR_DNIA Int16, NR_ZMIANY Int16, POCZ_PRACY TimeSpan, CZAS_PRACY Int32, ILE_PRAC Int16") { }
            public DANE_SZABLONU_PRACYRow NewDANE_SZABLONU_PRACYRow() { return (DANE_SZABLONU_PRACYRow)NewRow(); }
        }

        public sealed class DANE_SZABLONU_PRACYRow : Row
        {
            public DANE_SZABLONU_PRACYRow(DataRowBuilder builder) : base(builder) { }
            public long ID_SZABLONU { get { return Get<long>(); } set { Set(value); } }
            public string NAZWA { get { return Get<string>(); } set { Set(value); } }
            public long ID_ZMIANY_MIESIACA { get { return Get<long>(); } set { Set(value); } }
            public string TYP { get { return Get<string>(); } set { Set(value); } }
            public string OPIS { get { return Get<string>(); } set { Set(value); } }
            public short NR_DNIA { get { return Get<short>(); } set { Set(value); } }
            public short NR_ZMIANY { get { return Get<short>(); } set { Set(value); } }
            public TimeSpan POCZ_PRACY { get { return Get<TimeSpan>(); } set { Set(value); } }
            public int CZAS_PRACY { get { return Get<int>(); } set { Set(value); } }
            public short ILE_PRAC { get { return Get<short>(); } set { Set(value); } }
        }

        public sealed class TemplateTable : Table<STANOWISKO_SZABLON_PRACYRow>
        {
            /// <summary>
            /// ID_SZABLONU is the last column here, not the first as in the other template tables.
            /// </summary>
            public TemplateTable() : base("STANOWISKO_SZABLON_PRACY", "NAZWA_STANOWISKA String, NAZWA_SZABLONU String, TYP_SZABLONU String, OPIS_SZABLONU String, ID_SZABLONU Int64") { }
            public STANOWISKO_SZABLON_PRACYRow NewSTANOWISKO_SZABLON_PRACYRow() { return (STANOWISKO_SZABLON_PRACYRow)NewRow(); }
        }

        public sealed class STANOWISKO_SZABLON_PRACYRow : Row
        {
            public STANOWISKO_SZABLON_PRACYRow(DataRowBuilder builder) : base(builder) { }
            public string NAZWA_STANOWISKA { get { return Get<string>(); } set { Set(value); } }
            public string NAZWA_SZABLONU { get { return Get<string>(); } set { Set(value); } }
            public string TYP_SZABLONU { get { return Get<string>(); } set { Set(value); } }
            public string OPIS_SZABLONU { get { return Get<string>(); } set { Set(value); } }
            public long ID_SZABLONU { get { return Get<long>(); } set { Set(value); } }
        }

        public sealed class EmployeeDataTable : Table<PRACOWNIK_DATARow>
        {
            /// <summary>
            /// Only the five counters have Is...Null checks. KOD, IMIE_NAZWISKO and ROK throw
            /// StrongTypingException when read while null.
            /// </summary>
            public EmployeeDataTable() : base("PRACOWNIK_DATA", "KOD String, IMIE_NAZWISKO String, ROK Int16, URLOP Int32, DOD_URLOP Int32, OPIEKA Int32, BADANIA Int32, SZKOLENIA Int32") { }
            public PRACOWNIK_DATARow NewPRACOWNIK_DATARow() { return (PRACOWNIK_DATARow)NewRow(); }
        }

        public sealed class PRACOWNIK_DATARow : Row
        {
            public PRACOWNIK_DATARow(DataRowBuilder builder) : base(builder) { }
            public string KOD { get { return Get<string>(); } set { Set(value); } }
            public string IMIE_NAZWISKO { get { return Get<string>(); } set { Set(value); } }
            public short ROK { get { return Get<short>(); } set { Set(value); } }
            public int URLOP { get { return Get<int>(); } set { Set(value); } }
            public int DOD_URLOP { get { return Get<int>(); } set { Set(value); } }
            public int OPIEKA { get { return Get<int>(); } set { Set(value); } }
            public int BADANIA { get { return Get<int>(); } set { Set(value); } }
            public int SZKOLENIA { get { return Get<int>(); } set { Set(value); } }
            public bool IsURLOPNull() { return IsNull("URLOP"); }
            public bool IsDOD_URLOPNull() { return IsNull("DOD_URLOP"); }
            public bool IsOPIEKANull() { return IsNull("OPIEKA"); }
            public bool IsBADANIANull() { return IsNull("BADANIA"); }
            public bool IsSZKOLENIANull() { return IsNull("SZKOLENIA"); }
        }

        public sealed class HoursTable : Table<HOURS_NEWRow>
        {
            /// <summary>
            /// ILE_GODZ is Int32 here but Int16 in GRAFIK, so the two row classes read it as int
            /// and short respectively.
            /// </summary>
            public HoursTable() : base("HOURS_NEW", "IMIE_NAZWISKO String, ROK Int16, MIESIAC Int16, DZIEN Int16, RODZAJ_PRACY Int16, ILE_GODZ Int32") { }
        }

        public sealed class HOURS_NEWRow : Row
        {
            public HOURS_NEWRow(DataRowBuilder builder) : base(builder) { }
            public string IMIE_NAZWISKO { get { return Get<string>(); } set { Set(value); } }
            public short ROK { get { return Get<short>(); } set { Set(value); } }
            public short MIESIAC { get { return Get<short>(); } set { Set(value); } }
            public short DZIEN { get { return Get<short>(); } set { Set(value); } }
            public short RODZAJ_PRACY { get { return Get<short>(); } set { Set(value); } }
            public int ILE_GODZ { get { return Get<int>(); } set { Set(value); } }
            public bool IsRODZAJ_PRACYNull() { return IsNull("RODZAJ_PRACY"); }
            public bool IsILE_GODZNull() { return IsNull("ILE_GODZ"); }
        }

        public sealed class EmployeeTable : Table<GRAFIKRow>
        {
            /// <summary>
            /// Ten columns. ILE_GODZ is Int16, so its property is short.
            /// </summary>
            public EmployeeTable() : base("GRAFIK", "STANOWISKO String, IMIE_NAZWISKO String, ROK Int16, MIESIAC Int16, DZIEN Int16, POCZ_PRACY TimeSpan, ILE_GODZ Int16, SYMBOL String, NR_ZMIANY Int16, RODZAJ_PRACY Int16") { }
            public GRAFIKRow NewGRAFIKRow() { return (GRAFIKRow)NewRow(); }
        }

        public sealed class GRAFIKRow : Row
        {
            public GRAFIKRow(DataRowBuilder builder) : base(builder) { }
            public string STANOWISKO { get { return Get<string>(); } set { Set(value); } }
            public string IMIE_NAZWISKO { get { return Get<string>(); } set { Set(value); } }
            public short ROK { get { return Get<short>(); } set { Set(value); } }
            public short MIESIAC { get { return Get<short>(); } set { Set(value); } }
            public short DZIEN { get { return Get<short>(); } set { Set(value); } }
            public TimeSpan POCZ_PRACY { get { return Get<TimeSpan>(); } set { Set(value); } }
            /// <summary>
            /// short because the column is Int16. Reading it as int would throw.
            /// </summary>
            public short ILE_GODZ { get { return Get<short>(); } set { Set(value); } }
            public string SYMBOL { get { return Get<string>(); } set { Set(value); } }
            public short NR_ZMIANY { get { return Get<short>(); } set { Set(value); } }
            public short RODZAJ_PRACY { get { return Get<short>(); } set { Set(value); } }
        }

        public sealed class WorkTimeTable : Table<WYMIAR_CZASU_PRACYRow>
        {
            /// <summary>
            /// DATA is a DateTime and WYMIAR an Int32. None of the three has a null check.
            /// </summary>
            public WorkTimeTable() : base("WYMIAR_CZASU_PRACY", "IMIE_NAZWISKO String, DATA DateTime, WYMIAR Int32") { }
        }

        public sealed class WYMIAR_CZASU_PRACYRow : Row
        {
            public WYMIAR_CZASU_PRACYRow(DataRowBuilder builder) : base(builder) { }
            public string IMIE_NAZWISKO { get { return Get<string>(); } set { Set(value); } }
            public DateTime DATA { get { return Get<DateTime>(); } set { Set(value); } }
            public int WYMIAR { get { return Get<int>(); } set { Set(value); } }
        }

        public sealed class SenderTable : Table<EMAIL_NADAWCARow>
        {
            /// <summary>
            /// Only the optional fields have Is...Null checks. PORT is a value type, so IsPORTNull
            /// must be asked before reading it.
            /// </summary>
            public SenderTable() : base("EMAIL_NADAWCA", "ADRES_EMAIL String, IMIE String, NAZWISKO String, WYSWIETL_JAKO String, SERWER_SMTP String, PORT Int32, LOGIN String, HASLO String, SSL_TYPE String") { }
        }

        public sealed class EMAIL_NADAWCARow : Row
        {
            public EMAIL_NADAWCARow(DataRowBuilder builder) : base(builder) { }
            public string ADRES_EMAIL { get { return Get<string>(); } set { Set(value); } }
            public string IMIE { get { return Get<string>(); } set { Set(value); } }
            public string NAZWISKO { get { return Get<string>(); } set { Set(value); } }
            public string WYSWIETL_JAKO { get { return Get<string>(); } set { Set(value); } }
            public string SERWER_SMTP { get { return Get<string>(); } set { Set(value); } }
            public int PORT { get { return Get<int>(); } set { Set(value); } }
            public string LOGIN { get { return Get<string>(); } set { Set(value); } }
            public string HASLO { get { return Get<string>(); } set { Set(value); } }
            public string SSL_TYPE { get { return Get<string>(); } set { Set(value); } }
            public bool IsIMIENull() { return IsNull("IMIE"); }
            public bool IsNAZWISKONull() { return IsNull("NAZWISKO"); }
            public bool IsWYSWIETL_JAKONull() { return IsNull("WYSWIETL_JAKO"); }
            public bool IsPORTNull() { return IsNull("PORT"); }
            public bool IsSSL_TYPENull() { return IsNull("SSL_TYPE"); }
        }

        public sealed class EMAIL_ODBIORCADataTable : Table<EMAIL_ODBIORCARow>
        {
            public EMAIL_ODBIORCADataTable() : base("EMAIL_ODBIORCA", "ADRES_EMAIL String, IMIE String, NAZWISKO String, WYSWIETL_JAKO String") { }
        }

        public sealed class EMAIL_ODBIORCARow : Row
        {
            public EMAIL_ODBIORCARow(DataRowBuilder builder) : base(builder) { }
            public string ADRES_EMAIL { get { return Get<string>(); } set { Set(value); } }
            public string IMIE { get { return Get<string>(); } set { Set(value); } }
            public string NAZWISKO { get { return Get<string>(); } set { Set(value); } }
            public string WYSWIETL_JAKO { get { return Get<string>(); } set { Set(value); } }
            public bool IsIMIENull() { return IsNull("IMIE"); }
            public bool IsNAZWISKONull() { return IsNull("NAZWISKO"); }
            public bool IsWYSWIETL_JAKONull() { return IsNull("WYSWIETL_JAKO"); }
        }

        public sealed class ScheduleDataSet : Table<STANOWISKARow>
        {
            /// <summary>
            /// A single NAZWA column, one row per position.
            /// </summary>
            public ScheduleDataSet() : base("STANOWISKA", "NAZWA String") { }
        }

        public sealed class STANOWISKARow : Row
        {
            public STANOWISKARow(DataRowBuilder builder) : base(builder) { }
            public string NAZWA { get { return Get<string>(); } set { Set(value); } }
        }

        /// <summary>
        /// A work card (KARTA_PRACY): one value per row of the card and day; day 0 holds the row's
        /// default and row 21 carries remarks.
        /// </summary>
        public sealed class ScheduleRows : Table<KARTA_PRACYRow>
        {
            public ScheduleRows() : base("KARTA_PRACY", "ROW_ID Int16, DZIEN Int16, VALUE String, UWAGI String") { }
        }

        public sealed class KARTA_PRACYRow : Row
        {
            public KARTA_PRACYRow(DataRowBuilder builder) : base(builder) { }
            public short ROW_ID { get { return Get<short>(); } set { Set(value); } }
            public short DZIEN { get { return Get<short>(); } set { Set(value); } }
            public string VALUE { get { return Get<string>(); } set { Set(value); } }
            public string UWAGI { get { return Get<string>(); } set { Set(value); } }
        }

        /// <summary>
        /// Duty hours of a year, one row per month, in the grid's column order: month, year, then
        /// the five weekday pairs.
        /// </summary>
        public sealed class EmployeeUpdates : Table<PRACOWNICY_UPDATERow>
        {
            /// <summary>
            /// Seven columns, but the row class exposes only MIESIAC and ROK. The five pair columns
            /// are reached by name or position.
            /// </summary>
            public EmployeeUpdates() : base("PRACOWNICY_UPDATE", "MIESIAC Int16, ROK Int16, PON_WT Int16, WT_SR Int16, SR_CZ Int16, CZ_PT Int16, PT_ND Int16") { }
            public PRACOWNICY_UPDATERow NewPRACOWNICY_UPDATERow() { return (PRACOWNICY_UPDATERow)NewRow(); }
            public void AddPRACOWNICY_UPDATERow(PRACOWNICY_UPDATERow row) { Rows.Add(row); }
        }

        public sealed class PRACOWNICY_UPDATERow : Row
        {
            public PRACOWNICY_UPDATERow(DataRowBuilder builder) : base(builder) { }
            public short MIESIAC { get { return Get<short>(); } set { Set(value); } }
            public short ROK { get { return Get<short>(); } set { Set(value); } }
        }

        /// <summary>
        /// The names of the employees in a period (column 0).
        /// </summary>
        public sealed class ChartTable : Table<PRACOWNIKRow>
        {
            /// <summary>
            /// ChartTable and EmployeesTable share the table name PRACOWNICY, so the two cannot sit
            /// in one DataSet together.
            /// </summary>
            public ChartTable() : base("PRACOWNICY", "IMIE_NAZWISKO String") { }
            /// <summary>
            /// One row per employee name.
            /// </summary>
            public int GetEmployeeCount() { return Rows.Count; }
            /// <summary>
            /// The only column, IMIE_NAZWISKO.
            /// </summary>
            public DataColumn GetNameColumn() { return Columns[0]; }
        }

        public sealed class EmployeesTable : Table<PRACOWNIKRow>
        {
            public EmployeesTable() : base("PRACOWNICY", "IMIE_NAZWISKO String") { }
            /// <summary>
            /// The only column, IMIE_NAZWISKO.
            /// </summary>
            public DataColumn GetNameColumn() { return Columns[0]; }
        }

        public sealed class PRACOWNIKRow : Row
        {
            public PRACOWNIKRow(DataRowBuilder builder) : base(builder) { }
            public string IMIE_NAZWISKO { get { return Get<string>(); } set { Set(value); } }
        }
    }
}
