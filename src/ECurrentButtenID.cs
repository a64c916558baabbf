/// <summary>
/// Button identifiers numbered implicitly from zero, so inserting entries renumbers later ones.
/// </summary>
public enum ECurrentButtenID {
	KatoUpgradeButton,
	FeatsButton,
	SkillButton,
	ItemButton,
	Top,
	End,
	Middle,
	Left,
	Right,
	Music,
	Sound,
	IsPhone,
	ResetGame,
	Play,
	Tutorial,
	Options,
	Credits,
	Start,
	Upgrade
}
