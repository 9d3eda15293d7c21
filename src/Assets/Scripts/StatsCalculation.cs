// Franjas de la estadistica de tiro de los jugadores (CharacterData.shoot)
public static class StatsCalculation
{
	public enum ShootGround
	{
		Sixty_five_eighty = 65,
		Eighty_ninety = 80,
		Ninety_one_hundred = 90
	}
}
