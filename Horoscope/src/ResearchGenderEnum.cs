
/*
 * Gender options numbered implicitly, from Male as 0 to MF as 4.
 */
namespace Horoscope {
	public enum ResearchGenderEnum {
		Male,
		Female,
		Both,
		All,
		MF
	}
}
