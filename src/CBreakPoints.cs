using System.Collections;

namespace Tiny
{
	// This stores a list of all the source lines
	// on which the user wants to set breakpoints.

	// This list will be used when the user is running
	// their Tiny program in graphics mode. They program
	// displays a debugger displaying memory,
	// source, and the state of the graph.
	public class CBreakPoints : CollectionBase
	{
		public CBreakPoints() : base()
		{
			
		}
		
		
		public void Toggle(CBreakPoint BreakPoint)
		{
			// Presence is tested by memory address, but the removal below matches on source line
			// number, so both values must describe the same breakpoint.
			if (Contains(BreakPoint.MemoryAddress))
			{
				// Toggle the breakpoint off
				Remove(BreakPoint.SourceLineNumber);
			}
			else
			{
				// Toggle the breakpoint on
				List.Add(BreakPoint);
			}
		}
		
		/// <summary>
		/// Works like the other overload, but builds the breakpoint from the two numbers.
		/// </summary>
		public void Toggle(int SourceLineNumber, int MemoryAddress)
		{
			if (Contains(MemoryAddress))
			{
				// Toggle the breakpoint off
				Remove(SourceLineNumber);
			}
			else
			{
				// Toggle the breakpoint on
				List.Add(new CBreakPoint(SourceLineNumber, MemoryAddress));
			}
		}		
		
		
		/// <summary>
		/// Drops every entry whose source line matches. A line with no entry leaves the list
		/// unchanged.
		/// </summary>
		private void Remove(int SourceLineNumber)
		{
			for (int i = 0; i < this.List.Count; i++)
			{
				// If this breakpoint is in the list,
				// remove it.
				CBreakPoint BreakPoint = (CBreakPoint) List[i];
				
				if (BreakPoint.SourceLineNumber == SourceLineNumber)
				{
					List.RemoveAt(i); 
					// The next entry has moved down into this index.
					i--;
				}
			}
		}
		
		/// <summary>
		/// Scans the whole list instead of stopping at the first match. An empty list gives false.
		/// </summary>
		public bool Contains(int MemoryAddress)
		{
			bool BreakPointExistsOnThisLine = false;
			foreach (CBreakPoint BP in this.List)
			{
				if (BP.MemoryAddress == MemoryAddress)
				{
					BreakPointExistsOnThisLine = true;
				}
			}
			return BreakPointExistsOnThisLine;
		}
	}
}
