	/*
	 * Compares strings so that digit runs order by numeric value, caching each string's split
	 * parts in a dictionary until Dispose clears it.
	 */
	using System.Collections.Generic;
	using System.Text.RegularExpressions;

	/// <summary>
	/// IComparer implementation for naturally sorting strings: String2.CompareTo(String10)
	/// </summary>
	public class NaturalSortComparer<T>: System.IDisposable, System.Collections.Generic.IComparer<string> {
	    
		private Dictionary<string, string[]> table = new Dictionary<string, string[]>();
	    private readonly bool isAscending;
		
		public NaturalSortComparer(bool inAscendingOrder = true) {
	        this.isAscending = inAscendingOrder;
		}
	    
		int System.Collections.Generic.IComparer<string>.Compare(string x, string y) {
	      
			if (x == y)
	        return 0;
	      
			string[] x1, y1;
	      
			if (!this.table.TryGetValue(x, out x1)) {
				// The capturing group keeps digit runs in the result, so with spaces removed
				// "String2" becomes "String", "2" and "".
				x1 = Regex.Split(x.Replace(" ", string.Empty), "([0-9]+)");
				this.table.Add(x, x1);
			}
	      
			if (!this.table.TryGetValue(y, out y1)) {
				y1 = Regex.Split(y.Replace(" ", string.Empty), "([0-9]+)");
				this.table.Add(y, y1);
			}
	      
	      	int returnVal;
	      
	      	// The first differing part decides: "2" against "10" parses both and gives -1 in
	      	// ascending order.
	      	for (var i = 0; i < x1.Length && i < y1.Length; i++) {
				if (x1[i] != y1[i]) {
		         	returnVal = PartCompare(x1[i], y1[i]);
		         	return isAscending ? returnVal : -returnVal;
				}
	      	}
	      
	      	// When all shared parts match, the string with more parts sorts first in ascending
	      	// order.
	      	if (y1.Length > x1.Length)
	        	returnVal = 1;
	      	else if (x1.Length > y1.Length)
	        	returnVal = -1;
	      	else
	        	returnVal = 0;
	      
			return isAscending ? returnVal : -returnVal;
		}
		/// <summary>
		/// Compares numerically only when both parts parse as int; text parts, or digit runs too
		/// long for int, fall back to string CompareTo.
		/// </summary>
		private static int PartCompare(string left, string right) {
			int x, y;
			if (!int.TryParse(left, out x))
				return left.CompareTo(right);
			
			if (!int.TryParse(right, out y))
				return left.CompareTo(right);
			
			return x.CompareTo(y);
		}
		public void Dispose() {
			this.table.Clear();
			this.table = null;
		}
	}
