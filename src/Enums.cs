/// <summary>
/// Named value sets the game switches on: sections, game state, section stage, interactable
/// section, camera position, card location and owner, and an On/Off/Used status for UI and energy.
/// </summary>
public enum eSection
{
    SectionOne, SectionTwo, SectionThree, SectionFour, SectionFive, SectionSix, SectionSeven,
    SectionEight, SectionNine, SectionTen, SectionEleven, SectionTwelve, SectionThirteen, PlayingCards
}

public enum GameState { Video, BetweenVideoAndPlayableTutorial, PlayableTutorial }

public enum eSectionStage { Start, End }

public enum eInteractableSection { InteractableOne, InteractableTwo }

public enum ECameraPosition { Overview, Board }

public enum CardLocation { Hand, Deck, Arsenal, Pitch, Graveyard, Other }

public enum CardOwner { Ira, Rhinar }

public enum UIStatus { On, Off, Used }

public enum EnergyStatus { On, Off, Used }
