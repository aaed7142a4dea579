/// <summary>
/// Item kinds numbered 0 to 26 in declaration order, so inserting a value renumbers every value
/// after it.
/// </summary>
public enum Item
{
	defaultMonitor,
	explosiveMonitor,
	directionalExplosive,
	cubicleWallShort,
	cubicleWallLong,
	table,
	chair,
	keyboard,
	mousemat,
	mouse,
	printer,
	waterCooler,
	FireExtinguisher,
	Chair_executive,
	ChairWooden,
	ChalkBoard,
	FileCabinet1,
	FileCabinet2,
	FitnessBall,
	FlipChart,
	GoldFrame,
	PlantBig,
	PlantSmall,
	Server,
	WaterCoolerSmall,
	WhiteBoard,
	ChairLarge
}
