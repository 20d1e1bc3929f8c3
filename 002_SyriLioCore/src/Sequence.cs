/*
 * A note collection whose play style is fixed at construction.
 */
namespace SyriLio.Core {
	public class Sequence : NoteCollection {
		public Sequence(Style playStyle) {
			this.PlayStyle = playStyle;
		}
	}
}
