/*
 * Contract for applying a timeline to a skeleton at a time, with an alpha value.
 */
namespace Spine {
	public interface Timeline {
		void Apply (Skeleton skeleton, float time, float alpha);
	}
}
