/*
 * Provides two helpers around profile state. StateSnapshot is an undo-stack item whose Clone
 * copies the wrapped ProfileWrapper through its own Clone. ProfileSettings keeps the primary and
 * secondary ids from ProfileIds in the shared XML settings document: ReadProfile loads them and
 * SaveProfile rewrites them. SaveIfNew creates a first id, registers it through EmployeeDataAccess
 * and writes the file, deleting the registration again if the file write fails. Throughout, -1
 * means an id is not set.
 */
using System;
using System.Windows.Forms;
using System.Xml;

internal sealed class StateSnapshot : StateItem
{
	public StateSnapshot(ProfileWrapper wrapper)
        : base(wrapper)
	{
	}

	public override object Clone()
	{
		// Goes through ProfileWrapper.Clone, so the snapshot wraps the result of
		// ScheduleControl.Clone rather than the same object.
		ProfileWrapper value = (ProfileWrapper)((ProfileWrapper)this.Value).Clone();

		return new StateSnapshot(value);
	}
}

internal sealed class ProfileSettings : XmlSettingsStore
{
	public ProfileSettings(bool create)
        : base(create)
	{
	}

    public void ReadProfile()
    {
        // Matches at any depth are read in document order, so when several elements exist the last
        // value read is the one kept in ProfileIds.
        System.Xml.XmlNodeList elementsByTagName = XmlSettingsStore.document.GetElementsByTagName(StringResources.GetString(563354199));

        if (elementsByTagName.Count == 0)
        {
            return;
        }

        foreach (XmlNode xmlNode in elementsByTagName)
        {
            XmlNodeList nodeList = xmlNode.ChildNodes;

            foreach (XmlNode childNode in nodeList)
            {
                if (childNode.Name == StringResources.GetString(563354201))
                {
                    try
                    {
                        // Text that is not a valid Int32 is skipped and the current id stays as it
                        // was.
                        ProfileIds.SetPrimaryId(Convert.ToInt32(childNode.InnerText));
                    }
                    catch
                    {
                    }
                }
                else if (childNode.Name == StringResources.GetString(563354184))
                {
                    try
                    {
                        ProfileIds.SetSecondaryId(Convert.ToInt32(childNode.InnerText));
                    }
                    catch
                    {
                    }
                }
            }
        }
    }

    /// <summary>
    /// Returns the id held by EmployeeDataAccess, or -1 after showing its error message when the
    /// read fails.
    /// </summary>
    public int ReadStoredId()
	{
		int num;
		string msg = null;

		if (EmployeeDataAccess.ReadProfileId(out num, out msg))
		{
			return num;
		}

		MessageBoxHelper.Show(msg, StringResources.GetString(563574217), MessageBoxButtons.OK, MessageBoxIcon.Error);

		return -1;
    }

	public bool SaveIfNew()
	{
        // Refreshes ProfileIds from the document first, so the local check below sees what the
        // file holds.
        ReadProfile();

        int curAdmissionId = ProfileIds.GetPrimaryId();

		int readAdmissionId = ReadStoredId();

		// Proceeds only when neither the document nor the data access layer has an id; in every
		// other case nothing is written and false is returned.
		if (curAdmissionId == -1 && readAdmissionId == -1)
		{
            int newId = this.GenerateId();
            System.Xml.XmlNode xmlNode = document.CreateElement(StringResources.GetString(563354199));
			this.AppendElement(StringResources.GetString(563354201), newId, ref xmlNode);
			// Passes the current secondary id as it stands, which may still be -1.
			this.AppendElement(StringResources.GetString(563354184), ProfileIds.GetSecondaryId(), ref xmlNode);
            document.DocumentElement.AppendChild(xmlNode);
                
			string msg = null;
				
			if (EmployeeDataAccess.SaveProfileId(newId, out msg))
			{
				if (this.TrySave())
				{
					return true;
				}
				// The file write failed, so the id just registered is deleted again to keep both
				// stores in step; a failing delete is reported, and false is returned either way.
				msg = null;
				if (!EmployeeDataAccess.DeleteProfileId(out msg))
				{
					MessageBoxHelper.Show(msg, StringResources.GetString(563574217), MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				return false;
			}
			else
			{
				MessageBoxHelper.Show(msg, StringResources.GetString(563574217), MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
		return false;
	}
	public bool SaveProfile()
	{
		System.Xml.XmlNodeList childNodes = XmlSettingsStore.document.DocumentElement.ChildNodes;
		// Iterates backwards because RemoveChild shrinks the live list; this clears every earlier
		// profile element under the root before one fresh element is built.
		for (int i = childNodes.Count - 1; i >= 0; i--)
		{
			System.Xml.XmlNode xmlNode = childNodes[i];
			if (xmlNode.Name == StringResources.GetString(563354199))
			{
				XmlSettingsStore.document.DocumentElement.RemoveChild(xmlNode);
			}
		}
		System.Xml.XmlNode xmlNode2 = XmlSettingsStore.document.CreateElement(StringResources.GetString(563354199));
		// Ids still at -1 are left out, and a profile with neither id leaves no element in the
		// file at all.
		if (ProfileIds.GetPrimaryId() != -1)
		{
			AppendElement(StringResources.GetString(563354201), ProfileIds.GetPrimaryId(), ref xmlNode2);
		}
		if (ProfileIds.GetSecondaryId() != -1)
		{
			AppendElement(StringResources.GetString(563354184), ProfileIds.GetSecondaryId(), ref xmlNode2);
		}
		if (xmlNode2.HasChildNodes)
		{
			XmlSettingsStore.document.DocumentElement.AppendChild(xmlNode2);
		}
		// Returns TrySave's result, so callers learn whether the file write succeeded.
		return TrySave();
	}

	private int GenerateId()
	{
		Random random = new Random();
		// Random.Next yields a non-negative value, so the new id can never equal the -1 not-set
		// marker.
		return random.Next();
	}
}
