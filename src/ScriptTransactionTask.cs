/// <summary>
/// Runs a four-statement batch and then a one-statement batch of SQL texts from StringResources
/// through PorawTabeleSTATYSTYKI, inside one transaction opened on baza after ZainicjujMechanizm
/// succeeds. Only when both batches succeed are the transaction committed and ZakonczMechanizm
/// called. If either batch fails, Execute returns false at once without either step.
/// </summary>
sealed class ScriptTransactionTask : DatabaseTaskBase {
    public ScriptTransactionTask() : base() {}
    public override bool Execute() {
        if (ZainicjujMechanizm()) {
            string[] skladnik_sql = new string[] { 
                StringResources.GetString(563473527),StringResources.GetString(563473842),StringResources.GetString(563473673),StringResources.GetString(563474063)
            };                

           tranzakcja = baza.BeginTransaction();

            if (!PorawTabeleSTATYSTYKI(skladnik_sql)) {
                return false;
            }

            skladnik_sql = new string[] { StringResources.GetString(563473923) };

            if (!PorawTabeleSTATYSTYKI(skladnik_sql)) {
                return false;
            }

            tranzakcja.Commit();

            ZakonczMechanizm();

            return true;
        }

        return false;
    }
}
