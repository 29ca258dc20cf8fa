sealed class ScriptTransactionTask : DatabaseTaskBase {
    public ScriptTransactionTask() : base() {}
    public override bool ExecuteScripts() {
        // When no registration is chosen, nothing runs and true is still returned.
        if (wybierz_rejestracje()) {
            string[] skladnik_sql = new string[] { 
                StringResources.GetString(563473527),StringResources.GetString(563473842),StringResources.GetString(563473673),StringResources.GetString(563474063)
            };                

           transakcja = sl.BeginTransaction();

            // An early false return skips the Commit, so neither batch is committed here.
            if (!zladuj_tabele(skladnik_sql)) {
                return false;
            }

            // The last script runs only after the first four succeed, inside the same transaction.
            skladnik_sql = new string[] { StringResources.GetString(563473923) };

            if (!zladuj_tabele(skladnik_sql)) {
                return false;
            }

            transakcja.Commit();

            zakoncz_rozkazy();
        }

        return true;
    }
}
