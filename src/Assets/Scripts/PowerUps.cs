namespace Assets.Scripts
{
    public enum PowerUps
    {
        ExtraLife,
        Fast,
        Slow,
        Armor,
        Half,
        Double,
        Super
    }
}
