/*
 * Records attempted and correct counts for a group and area. The four-argument constructor stamps
 * the current local date and time as short strings.
 */
namespace SyriLio.Core {
	using System;

	public class Result {
		public String Group;
		public String Area;
		public int Attempted;
		public int Correct;
		public String AttemptedDate;
		public String AttemptedTime;

		public Result() {
		}
		
		public Result(String group, String area, int attempted, int correct) {
			Group = group;
			Area = area;
			Attempted = attempted;
			Correct = correct;
			AttemptedDate = System.DateTime.Now.ToShortDateString();
			AttemptedTime = System.DateTime.Now.ToShortTimeString();
		}
	}
}
