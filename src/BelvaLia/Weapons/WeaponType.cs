namespace BelvaLia.Weapons
{
    public enum WeaponType
    {
        Standard,
        WeaponMinigun,
        WeaponMiniRocket,
        WeaponMortar,
        WeaponRocket,
        WeaponBomb
    }
}
