using System;
using FirebirdSql.Data.FirebirdClient;

/// <summary>
/// Base of the database update tasks: opens one connection, runs each batch of Zapytania scripts
/// on the transaction the task begins, and closes the connection when the task ends.
/// </summary>
internal abstract class DatabaseTaskBase
{
    protected FbConnection baza;
    protected FbTransaction tranzakcja;
    /// <summary>
    /// The message of the last failure, as FormatError gives it.
    /// </summary>
    protected string blad;

    public abstract bool Execute();

    /// <summary>
    /// Opens the task's connection. A failure leaves the message in blad and gives false.
    /// </summary>
    protected bool ZainicjujMechanizm()
    {
        try
        {
            baza = EmployeeDataAccess.CreateConnection();
            baza.Open();
            return true;
        }
        catch (Exception e)
        {
            blad = EmployeeDataAccess.FormatError(GetType().Name, e);
            return false;
        }
    }

    /// <summary>
    /// Runs the scripts in order on the current transaction. The first failure rolls the
    /// transaction back and gives false; the task then returns without committing.
    /// </summary>
    protected bool PorawTabeleSTATYSTYKI(string[] zapytania)
    {
        int ile;
        foreach (string zapytanie in zapytania)
        {
            if (!EmployeeDataAccess.ExecuteNonQuery(zapytanie, baza, tranzakcja, GetType().Name, out ile, out blad))
            {
                tranzakcja.Rollback();
                return false;
            }
        }
        return true;
    }

    protected void ZakonczMechanizm()
    {
        baza.Close();
    }
}
