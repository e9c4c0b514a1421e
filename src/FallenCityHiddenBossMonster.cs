public class FallenCityHiddenBossMonster
{
}
