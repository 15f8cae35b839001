//--Value is the index of the prefab Enemy/N that SpawnEnemyController makes.
//--The kinds that shoot (their prefab carries bulletEnemy): Phuthuy, Madao, Caefo, OpenShell, FireShell,
//--Lieutruong, Phap..Napbom, and the kinds between BossKiemSi and BossRingman.
public enum EnemyType
{
    Goblin = 0,          //--gebulinzhan1, 2
    Phuthuy = 1,         //--gebulinwu1, 2
    GoblinElite = 2,     //--gebulinzhan3, 4
    Madao = 3,           //--gebulinwu3, 4
    Orc = 4,             //--shourenzhan1, 2
    OrcElite = 5,        //--shourenzhan3, 4
    Caefo = 6,           //--shourenfu
    OrcBerserker = 7,    //--shourenkuang
    OpenShell = 8,       //--shourenwu
    FireShell = 9,       //--jumosen1, 2
    Troll = 10,          //--jumobing1, 2
    TrollElite = 11,     //--jumobing3, 4
    Lieutruong = 12,     //--jumosen3, 4
    TrollAxe = 13,       //--jumofu
    DarkTroll = 14,      //--jumohei1, 2
    DarkTrollElite = 15, //--jumohei3, 4
    Tongku = 16,         //--tongku
    Bug = 17,            //--chongzi
    Scorpion = 18,       //--xiezi
    Phap = 19,           //--nvwwu
    Shanding = 20,       //--shanding
    Jiaoying = 21,       //--jiaoying
    Napbom = 22,         //--jinglingnv
    ElfWarrior = 23,     //--jinglingnan
    BossKiemSi = 24,     //--any other name
    GoblinBomber = 25,   //--gebulinboom1
    GoblinBomberElite = 26, //--gebulinboom2
    BossRingman = 27,    //--lvlong
    DragonYellow = 28,   //--huanglong
    Sheep = 29
}
