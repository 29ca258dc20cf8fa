/*
 * Keeps a bounded, oldest-first queue of Marker entries, each a date and a label, and mirrors it
 * into the shared XML settings document. The constructor loads entries from the document. Adding,
 * renaming and removing rebuild the queue through EnqueueEntry, which evicts the oldest entry once
 * capacity is reached, and then rewrite the whole list with Save. Trim shrinks the queue to its
 * newest entries or raises the capacity.
 */
using System;
using System.Collections;
using System.Xml;

internal sealed class HistoryQueue : XmlSettingsStore
{
	/// <summary>
	/// Upper bound on stored entries, at most 255 because it is a byte; Trim can lower or raise it.
	/// </summary>
	private byte capacity;
	private Queue queue;

	public HistoryQueue(byte capacity, bool create)
        : base(create)
	{
		this.capacity = capacity;
		// This sets only the initial storage size; the limit itself is enforced by EnqueueEntry.
		queue = new Queue(capacity);
        Load();
	}

	public byte GetCount()
	{
		return (byte)queue.Count;
	}

	public void AddEntry(DateTime date, string label)
	{
		// Dates are cut to the first day of their month, so two dates in the same month with the
		// same label count as one entry; equality comes from Marker.Equals.
		Marker value = new Marker(new DateTime(date.Year, date.Month, 1), label);

		// A duplicate is taken out and then re-added at the end, moving it to the newest position
		// instead of storing it twice.
		if (queue.Contains(value))
		{
			object[] array = queue.ToArray();
			queue.Clear();
			byte b = 0;
			while (b < (byte)array.Length)
			{
				Marker marker = (Marker)array[(int)b];

				if (!marker.Equals(value))
				{
					EnqueueEntry(marker);
				}
				b += 1;
			}
		}
		EnqueueEntry(value);
        Save();
	}

	public void RenameEntries(string oldLabel, string newLabel)
	{
		// Order is kept because every marker is re-enqueued in place, renamed or not; the file is
		// written even when no label matched.
		object[] array = queue.ToArray();

        queue.Clear();

		for (int i = 0; i < array.Length; i++)
		{
            Marker marker = (Marker)array[i];
            if (marker.GetLabel() == oldLabel)
			{
				marker.SetLabel(newLabel);
			}
			EnqueueEntry(marker);
		}
		Save();
	}

	public void RemoveEntry(DateTime date, string label)
	{
		Marker marker = new Marker(new DateTime(date.Year, date.Month, 1), label);

		// An entry that is not present leaves the queue and the file untouched.
		if (queue.Contains(marker))
		{
			object[] array = queue.ToArray();
			queue.Clear();
			byte b = 0;
			while (b < (byte)array.Length)
			{
                Marker marker2 = (Marker)array[(int)b];

				if (!marker2.Equals(marker))
				{
					EnqueueEntry(marker2);
				}
				b += 1;
			}
			Save();
		}
	}

	public void RemoveEntries(string label)
	{
		// Drops every entry with this label across all months, and writes the file only if at
		// least one was removed.
		bool flag = false;
		object[] array = queue.ToArray();
		queue.Clear();
		for (int i = 0; i < array.Length; i++)
		{
			Marker marker = (Marker)array[i];
			if (marker.GetLabel() != label)
			{
                EnqueueEntry(marker);
			}
			else
			{
				flag = true;
			}
		}
		if (flag)
		{
			Save();
		}
	}

	public Marker GetEntry(byte index)
	{
		IEnumerator enumerator = this.queue.GetEnumerator();
		byte b = 0;
		// Advances index + 1 times, so Current is the element at index: index 0 returns the oldest
		// entry, and an index at or past the count returns null.
		while ((int)b <= (int)index)
		{
			if (!enumerator.MoveNext())
			{
				return null;
			}
			b += 1;
		}
		return (Marker)enumerator.Current;
	}

	public void Trim(int size)
	{
		if (size < this.queue.Count)
		{
			// Example: 5 entries trimmed to 3 gives num 2, so the two oldest are dropped and
			// elements 2 to 4 remain; capacity then becomes 3.
			int num = this.queue.Count - size;
			object[] array = this.queue.ToArray();
			this.queue.Clear();
			for (int i = num; i < array.Length; i++)
			{
				this.queue.Enqueue(array[i]);
			}
			capacity = (byte)this.queue.Count;
			Save();
			return;
		}
		if (size > this.queue.Count)
		{
			// Growing only raises the limit and writes nothing; a size equal to the count changes
			// nothing.
			this.capacity = (byte)size;
		}
	}

	private void EnqueueEntry(Marker marker)
	{
		if (marker != null)
		{
			// At capacity the oldest entry is dropped first; the Count > 0 test keeps Dequeue from
			// running on an empty queue when capacity is 0.
			if (this.queue.Count > 0 && this.queue.Count == (int)this.capacity)
			{
				this.queue.Dequeue();
			}
			// With capacity 0 nothing is ever stored, and null markers are ignored above.
			if ((int)this.capacity > 0)
			{
				this.queue.Enqueue(marker);
			}
		}
	}

	private void Load()
	{
		XmlNodeList elementsByTagName = XmlSettingsStore.document.GetElementsByTagName(StringResources.GetString(563354617));

		foreach (XmlNode xmlNode in elementsByTagName)
		{
			XmlNodeList childNodes = xmlNode.ChildNodes;
			string right = null;
			// Reset for each entry; MinValue doubles as not found, so an entry whose stored ticks
			// are 0 is also dropped.
			DateTime minValue = DateTime.MinValue;
			foreach (XmlNode xmlNode2 in childNodes)
			{
				if (xmlNode2.Name == StringResources.GetString(563518162))
				{
					right = xmlNode2.InnerText;
				}
				else if (xmlNode2.Name == StringResources.GetString(563355604))
				{
					try
					{
						long ticks = Convert.ToInt64(xmlNode2.InnerText);
						minValue = new DateTime(ticks);
					}
					catch
					{
						// A bad ticks value stops reading this entry's children; the entry is kept
						// only if a label and a date were already read.
						break;
					}
				}
			}
			if (right != null && minValue != DateTime.MinValue)
			{
				Marker item = new Marker(minValue, right);
				// Loaded entries bypass EnqueueEntry and keep their stored date as it is.
				this.queue.Enqueue(item);
			}
		}
	}

	private void Save()
	{
		XmlNodeList childNodes = XmlSettingsStore.document.DocumentElement.ChildNodes;
		// Removes every old container under the root, walking backwards because the list is live,
		// then writes one container holding all entries oldest first.
		for (int i = childNodes.Count - 1; i >= 0; i--)
		{
			XmlNode xmlNode = childNodes[i];
			if (xmlNode.Name == StringResources.GetString(563354607))
			{
				XmlSettingsStore.document.DocumentElement.RemoveChild(xmlNode);
			}
		}
		XmlElement xmlElement = XmlSettingsStore.document.CreateElement(StringResources.GetString(563354607));
		IEnumerator enumerator2 = this.queue.GetEnumerator();
		while (enumerator2.MoveNext())
		{
			Marker marker = (Marker)enumerator2.Current;
			XmlElement xmlElement2 = XmlSettingsStore.document.CreateElement(StringResources.GetString(563354617));
			XmlElement xmlElement3 = XmlSettingsStore.document.CreateElement(StringResources.GetString(563518162));
			xmlElement3.InnerText = marker.GetLabel();
			xmlElement2.AppendChild(xmlElement3);
			XmlElement xmlElement4 = XmlSettingsStore.document.CreateElement(StringResources.GetString(563355604));
			// Dates are stored as raw tick counts, the form Load reads back with Convert.ToInt64.
			xmlElement4.InnerText = marker.GetCreated().Ticks.ToString();
			xmlElement2.AppendChild(xmlElement4);
			xmlElement.AppendChild(xmlElement2);
		}
		XmlSettingsStore.document.DocumentElement.AppendChild(xmlElement);
		TrySave();
	}
}
