/*
 * Base mapping between EventData sent over the wire and EventArgs. The defaults return empty args
 * and null data and leave Update empty, so subclasses override only what they need. The
 * constructor is protected, so only subclasses can create instances.
 */
using System;

namespace ALVATRO.ToolPattern.ServiceModel.Events
{
	public class EventConverter
	{
		protected EventConverter()
		{
		}

		public virtual EventArgs Convert(EventData data)
		{
			return EventArgs.Empty;
		}

		public virtual EventData Convert(EventArgs args)
		{
			return null;
		}

		public virtual void Update(EventArgs args, EventData data)
		{
		}
	}
}
