/*
 * Lists building shielding levels; constants let callers write BuildShieldingEn.Blocked without
 * the nested enum.
 */
namespace Ventilation.Domain.Enums
{
	public static class BuildShieldingEn
	{
		public const En Unblocked = En.Unblocked;
		public const En MidBlocked = En.MidBlocked;
		public const En Blocked = En.Blocked;

		public enum En
		{
			Unblocked,
			MidBlocked,
			Blocked,
		}
	}
}
