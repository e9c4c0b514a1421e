/*
 * Static switches shared by every monitor object; the hero object reads them before spawning
 * casting, hit, area and projectile effects.
 */
namespace RalsaRen.CharacterMonitor
{
    public static class CharacterMonitorSettings
    {
        public static bool IsPlayCastingEvent = true;
        public static bool IsPlayHitEvent = true;
        public static bool IsPlaySummonEvent = true;
        public static bool IsPlayProjectileEvent = true;
        public static bool IsPlayBulletHitEvent = true;
        public static float BulletHitDistance = 5f;
    }
}
