using System;
using System.Collections.Specialized;
using System.Text.RegularExpressions;

namespace DradeVik.Tplus.Application
{
	/// <summary>
	/// A wrapper to parse command-line (specifically main(args []string)).
	/// Allows forms: param1=val1 param2=val2 param3=val3
	///               /param1=val1 /param2=val2 /param3=val3
	///               -param1=val1 -param2=val2 -param3=val3
	///               -param1:val1 -param2:val2 -param3:val3
	///               -param1 val1 -param2 val2 -param3 val3
	///               --param1 val1 --param2 val2 --param3 val3
	///               /param1 val1 /param2 val2 /param3 val3/param1= val1 /param2= val2 /param3= val3
	/// Where params names can be longer then 1 character and are case *in*sensitive.
	/// Params can be accessed like a dictionary:  Arguments["param1"]
	/// </summary>
	public class Arguments
	{
		/// <summary>
		/// Keys are case-insensitive because StringDictionary lowercases them, so "-Foo" and "-foo"
		/// are the same switch.
		/// </summary>
		private StringDictionary Parameters;

		/// <summary>
		/// Class constructor reads command-line and parses parameters and values
		/// </summary>
		/// <param name="Args">String[] args - array of command-line parameters</param>
		public Arguments(string[] Args)
		{
			Parameters = new StringDictionary();
			// Only a leading "-", "--" or "/" counts as a switch marker; "=" and ":" split
			// anywhere, and the split is capped at three parts so later separators stay inside the
			// value.
			Regex Spliter = new Regex(@"^-{1,2}|^/|=|:",
			                          RegexOptions.IgnoreCase | RegexOptions.Compiled);
			
			// The lazy group with optional quotes strips one matching pair of enclosing quotes,
			// e.g. "'abc'" gives abc; an inner quote is left alone.
			Regex Remover = new Regex(@"^['""]?(.*?)['""]?$",
			                          RegexOptions.IgnoreCase | RegexOptions.Compiled);
			// Holds a switch seen in the previous argument while waiting to learn whether the next
			// argument is its value.
			string Parameter = null;
			string[] Parts;
			
			// Valid parameters forms:
			// {-,/,--}param{ ,=,:}((",')value(",'))
			// Examples: 
			// -param1 value1 --param2 /param3:"Test-:-work" 
			//   /param4=happy -param5 '--=nice=--'
			foreach (string Txt in Args)
			{
				// Look for new parameters (-,/ or --) and a possible enclosed value (=,:)
				Parts = Spliter.Split(Txt, 3);
				
				// One part means a bare value, two mean a switch alone or an unmarked name=value
				// pair, three mean a switch with an inline value, or with its value in the next
				// argument when the inline part is empty. A bare word with no pending switch is dropped.
				switch (Parts.Length)
				{
					// Found a value (for the last parameter found (space separator))
					case 1:
						if (Parameter != null)
						{
							// The first occurrence wins; later duplicates of a switch are ignored.
							if (!Parameters.ContainsKey(Parameter))
							{
								Parts[0] = Remover.Replace(Parts[0], "$1");
								Parameters.Add(Parameter, Parts[0]);
							}
							Parameter = null;
						}
						break;
					// Found just a parameter
					case 2:
						// The last parameter is still waiting. With no value, set it to true.
						if (Parameter != null && !Parameters.ContainsKey(Parameter))
						{
							Parameters.Add(Parameter, "true");
						}
						// No leading marker: the form name=value, so both parts are already here.
						if (Parts[0].Length > 0)
						{
							if (!Parameters.ContainsKey(Parts[0]))
							{
								Parameters.Add(Parts[0], Remover.Replace(Parts[1], "$1"));
							}
							Parameter = null;
							break;
						}
						Parameter = Parts[1];
						break;
					// Parameter with enclosed value
					case 3:
						// The last parameter is still waiting. With no value, set it to true.
						if (Parameter != null && !Parameters.ContainsKey(Parameter))
						{
							Parameters.Add(Parameter, "true");
						}
						Parameter = Parts[1];
						// A separator at the end means the value follows in the next argument.
						if (Parts[2].Length == 0)
						{
							break;
						}
						// Remove possible enclosing characters (",')
						if (!Parameters.ContainsKey(Parameter))
						{
							Parts[2] = Remover.Replace(Parts[2], "$1");
							Parameters.Add(Parameter, Parts[2]);
						}
						Parameter = null;
						break;
				}
			}
			// In case a parameter is still waiting
			if (Parameter != null && !Parameters.ContainsKey(Parameter))
			{
				// A switch left without a value at the end becomes the flag value "true".
				Parameters.Add(Parameter, "true");
			}
		}

		//Retrieve a parameter value if it exists 
		public string this [string Param]
		{
			get
			{
				// Returns null for a switch that was not given.
				return (Parameters[Param]);
			}
		}

		/// <summary>
		/// Whether the switch was given, with or without a value (case-insensitive, like the indexer).
		/// </summary>
		public bool Has(string Param)
		{
			return Parameters.ContainsKey(Param);
		}
	}
}
