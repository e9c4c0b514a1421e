/// <summary>
/// Numbered 1 to 31 without gaps; zero names no attribute, so an unset field matches none.
/// </summary>
public enum Attribute
{
	Strength = 1,	//근력
	Agility = 2,	//민첩
	Intelligence = 3,	//지력

	Stamina = 4,	//체력

	MaxHp = 5,	//최대 체력
	MaxMp = 6,	//최대 마력

	PhysicalOffense = 7,	//물리공격력
	MagicalOffense = 8,	//마법공격력
	PhysicalDefense = 9,	//물리방어력
	MagicalDefense = 10,	//마법방어력

	Accuracy = 11,	//명중
	Dodge = 12,	//회피
	Critical = 13,	//치명타 확률
	Block = 14,	//방어 확률
	AttackSpeed = 15,	//공격 속도
	MoveSpeed = 16,	//이동 속도

	PhysicalOffenseAmp = 17,	//물리공격력 증폭
	MagicalOffenseAmp = 18,	//마법공격력 증폭
	HpAmp = 19,	//체력회복 증폭
	MpAmp = 20,	//마력회복 증폭

	HpPerSecond = 21,	//초당 체력 회복

	MpPerSecond = 22,	//초당 마력 회복

	HpPerHit = 23,	//타격당 체력 회복

	MpPerHit = 24,	//타격당 마력 회복

	AddDamage = 25,	//추가 데미지

	DamageReduction = 26,	//피해 감소

	DamageReflex = 27,	//피해 반사

	AllStat = 28,	//3 능력치 올려줌

	PhysicalDefenseAmp = 29,	//물리 방어력 증폭

	MagicalDefenseAmp = 30,	//마법 방어력 증폭

	FpConsume = 31,	//피로도 소모
}
