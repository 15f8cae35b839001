using UnityEngine;
using Spine.Unity;

// The prefabs of the heroes in battle: HeroesGamePlay/0..10, their bullets and skill effects.
public static class HeroesBattlePrefabs
{
    // Each hero's attack2 and skill as UpgradeSkillController's texts say: "B<n>" a bullet of BulletController type n,
    // "E<n>" an effect of CompleteSkeletonAnim type n (8: only seen), "" nothing (the script does it by itself).
    static readonly string[] attack2 = { "B2", "B3", "B5", "B5", "", "B6", "E8", "B7", "B8", "B4", "B10" };
    static readonly string[] skill = { "B2", "E8", "B4", "E8", "E4", "E5", "", "E7", "", "E9", "E8" };

    public static void Register()
    {
        for (int i = 0; i < 11; i++)
        {
            int id = i;
            Resources.Register("HeroesGamePlay/" + i, () => Hero(id));
        }
        Resources.Register("Effect/EffThunder", () => Effect("EffThunder", 4));
        Resources.Register("Effect/EffZeus", () => Effect("EffZeus", 3));
        Resources.Register("Effect/EffPanda", () => Effect("EffPanda", 6));
        Resources.Register("Effect/EffRylai", () => Effect("EffRylai", 8));
        Resources.Register("Effect/EffSheep", () => Effect("EffSheep", 8));
        Resources.Register("ItemOnHead", () => Build.Sprite("ItemOnHead", null, "").gameObject);
    }

    // A hero on the castle: skeleton, the point it looks for enemies from, its shots (Crystal Maiden's give MP: type 1).
    static GameObject Hero(int id)
    {
        string name = GameManager.nameHr[id].Replace(" ", "");
        GameObject go = Build.Sprite(GameManager.nameHr[id], null, name).gameObject;
        HeroesBattleGameplay hero = go.AddComponent<HeroesBattleGameplay>();
        hero.typeHeroes = id;
        hero.skeletonHeroes = Skeleton(go, 1f);
        hero.pointAttack = Build.Obj("PointAttack", go.transform, 0.6f, 0.4f).transform;
        hero.bulletPrefab = Build.Prefab("HeroesGamePlay/" + name + "Bullet", () => BattlePrefabs.Bullet(name + "Bullet", id == 7 ? 1 : 0));
        hero.bullet2Prefab = Shot(name + "Attack2", attack2[id]);
        hero.skillPrefab = Shot(name + "Skill", skill[id]);
        hero.bulletReduceArmor = Build.Prefab("HeroesGamePlay/BulletReduceArmor", () => BattlePrefabs.Bullet("BulletReduceArmor", 0));
        hero.bulletFreeze = Build.Prefab("HeroesGamePlay/BulletFreeze", () => BattlePrefabs.Bullet("BulletFreeze", 14));
        hero.bulletCheat = Build.Prefab("HeroesGamePlay/BulletCheat", () => BattlePrefabs.Bullet("BulletCheat", 15));
        return go;
    }

    // The attack2 bullet or skill (bullet or effect) that a "B<n>"/"E<n>" names.
    static GameObject Shot(string name, string kind)
    {
        if (kind == "") return null;
        int type = int.Parse(kind.Substring(1));
        if (kind[0] == 'B') return Build.Prefab("HeroesGamePlay/" + name, () => BattlePrefabs.Bullet(name, type));
        return Build.Prefab("HeroesGamePlay/" + name, () => Effect(name, type));
    }

    // A skill effect: CompleteSkeletonAnim of a type; its animation strikes halfway and ends it.
    static GameObject Effect(string name, int type)
    {
        GameObject go = Build.Sprite(name, null, name).gameObject;
        CompleteSkeletonAnim effect = go.AddComponent<CompleteSkeletonAnim>();
        effect.type = type;
        effect.skeleton = Skeleton(go, 0.6f);
        effect.skeleton.AnimationName = "skill";
        return go;
    }

    // A skeleton whose attack lasts 0.4 s, attack2 0.6 s, skill as given (others 1 s).
    static SkeletonAnimation Skeleton(GameObject go, float skill)
    {
        SkeletonAnimation skeleton = go.AddComponent<SkeletonAnimation>();
        skeleton.skeletonDataAsset = ScriptableObject.CreateInstance<SkeletonDataAsset>();
        skeleton.skeletonDataAsset.SetDuration("attack", 0.4f);
        skeleton.skeletonDataAsset.SetDuration("attack2", 0.6f);
        skeleton.skeletonDataAsset.SetDuration("skill", skill);
        return skeleton;
    }
}
