/// <summary>
/// System unlock points numbered 0 to 21 in act and stage order; each value is a sequence index,
/// not an act or stage number.
/// </summary>
public enum eSystemOpenType
{
    None = 0,
    Act1Stage3 = 1,
    Act1Stage4 = 2,
    Act1Stage5 = 3,
    Act1Stage7 = 4,
    Act1Stage8 = 5,
    Act1Stage9 = 6,
    Act1Stage12 = 7,

    Act2Stage1 = 8,
    Act2Stage3 = 9,
    Act2Stage6 = 10,
    Act2Stage10 = 11,
    Act2Stage12 = 12,

    Act3Stage6 = 13,
    Act3Stage10 = 14,
    Act3Stage12 = 15,

    Act4Stage3 = 16,
    Act4Stage6 = 17,
    Act4Stage12 = 18,

    Act5Stage6 = 19,
    
    Act6Stage6 = 20,

    Act10Stage12 = 21,
}
