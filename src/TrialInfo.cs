using System;
using System.Collections.Generic;
using FirebirdSql.Data.FirebirdClient;

/// <summary>
/// Who is attached to the database now: the distinct users and the sessions (attachments). A count
/// that cannot be read is reported as too many, so the seat checks refuse.
/// </summary>
internal sealed class TrialInfo
{
    public TrialInfo()
    {
    }

    public int GetUserCount()
    {
        List<string> users = GetAttachedUsers();
        return users == null ? int.MaxValue : new HashSet<string>(users).Count;
    }

    public int GetSessionCount()
    {
        List<string> users = GetAttachedUsers();
        return users == null ? int.MaxValue : users.Count;
    }

    private static List<string> GetAttachedUsers()
    {
        try
        {
            using (FbConnection connection = EmployeeDataAccess.CreateConnection())
            {
                connection.Open();
                return new FbDatabaseInfo(connection).GetActiveUsers();
            }
        }
        catch (Exception)
        {
            return null;
        }
    }
}
