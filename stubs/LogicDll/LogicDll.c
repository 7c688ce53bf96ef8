/*
 * Stand-in for the game's native battle library "LogicDll" (not the original library).
 *
 * A plain C library with the exports that src/LogicDllInterface.cs declares (cdecl; every bool
 * of the managed side is a 4-byte int here, every ref a pointer). It keeps the tables, warriors,
 * troops, skills and settings it is given and resolves a battle round by round with a simple rule
 * from their values (force, intelligence, troops, morale): warriors move toward the nearest enemy,
 * hit it once in range, cast their skill when their side has the morale for it, and die when their
 * troops run out; the battle ends when one side has no warrior left (or at the round limit, by the
 * share of troops left), with a winner computed from the input. The queries (side, HP, morale,
 * finished, winner, verify frames, actions, events) answer from that state.
 *
 * The nation-war (CC_*) half keeps its own troops and resolves siege rounds the same way, as
 * events polled by CC_PollRound and CC_PopBattleEvent.
 *
 * Action types of the round actions (GetActionBaseInfo), mirrored by SYSBattleSystem:
 *   0 move, 1 move to, 2 attack, 3 skill, 4 death, 5 cure, 6 win, 7 duel start, 8 duel end,
 *   9 passive, 10 jianghun, 11 equipment, 12 equipment trigger, 13 equipment effect, 14 temple.
 * Global ids: red warriors 1.., blue 10001.., neutral 20001.., equipment 30000..; the bit of a
 * warrior in a target mask is its id less its side's base (0, 10000, 20000).
 */
#include <stddef.h>
#include <stdlib.h>
#include <string.h>
#include <math.h>

#if defined(_WIN32)
#define LD_EXPORT __declspec(dllexport)
#else
#define LD_EXPORT __attribute__((visibility("default")))
#endif
#define LD_API LD_EXPORT

/* ------------------------------------------------------------------------------------------ */
/* constants                                                                                    */

enum { SIDE_RED = 0, SIDE_BLUE = 1, SIDE_NEUTRAL = 2, SIDE_COUNT = 3 };
enum { GID_BASE_BLUE = 10000, GID_BASE_NEUTRAL = 20000, GID_BASE_EQUIP = 30000 };

enum {
    ACT_MOVE = 0, ACT_MOVE_TO, ACT_ATTACK, ACT_SKILL, ACT_DEATH, ACT_CURE, ACT_WIN,
    ACT_PK_START, ACT_PK_END, ACT_PASSIVE, ACT_JIANGHUN, ACT_EQUIP, ACT_EQUIP_TRIGGER,
    ACT_EQUIP_EFFECT, ACT_TEMPLE
};

/* EMiliType */
enum { MT_QIANG = 0, MT_GONG = 1, MT_QI = 2, MT_TOWER = 3, MT_TURRET = 4 };

/* EDamageType */
enum {
    DT_HAND2HAND = 3, DT_TUJI = 4, DT_YINGJI = 5, DT_SHEJI = 7, DT_SKILL = 151, DT_PK = 202,
    DT_REAL = 203
};

/* ESkillTypeBit */
enum { STB_STRENGTHEN = 1, STB_WEAKEN = 2, STB_CURE = 4, STB_DAMAGE = 8 };

/* ETrapEffect */
enum { TE_DAMAGE = 1, TE_BUFF = 2, TE_ABILITY = 3, TE_BATTLE = 4, TE_CREATE = 5, TE_CURE = 6 };

/* EVerifyState */
enum { VS_NONE = 0, VS_MOVE, VS_ATTACK, VS_SKILL, VS_DEAD, VS_BORN };

/* EDllRunMode */
enum { RM_TIMELIMIT = 1, RM_MANUAL = 2, RM_AUTO = 4, RM_REPLAY = 8, RM_VERIFY = 16 };

/* EBattleResult as CC_PollRound answers it */
enum { BR_RED_WIN = 0, BR_BLUE_WIN = 1, BR_NONE = 2, BR_INVALID = 3 };

#define MAX_MORALE 12.0f
#define MAX_PASSIVES 8
#define MAX_SKILL_TARGETS 5

/* ------------------------------------------------------------------------------------------ */
/* growable arrays                                                                              */

#define VEC(T) struct { T *items; int count; int cap; }
#define VEC_PUSH(v, x) do { \
        if ((v).count == (v).cap) { \
            (v).cap = (v).cap ? (v).cap * 2 : 16; \
            (v).items = realloc((v).items, sizeof(*(v).items) * (size_t)(v).cap); \
        } \
        (v).items[(v).count++] = (x); \
    } while (0)
#define VEC_CLEAR(v) do { (v).count = 0; } while (0)

/* ------------------------------------------------------------------------------------------ */
/* tables                                                                                       */

typedef struct {
    int id;
    float defForceCoef, hpTroopsCoef, hand2HandRadius, archerShootRadius, archerShootRadiusLong;
    float skillRadius, moralIncrease, qiangjianRadius, intelParam1, intelParam2, intelParam3;
    float intelRatio, sputterRadius, realDamageCeof, selfBombRadius;
} DamageParams;

typedef struct {
    int used;
    int weatherId, equipEffect[3], exType, exCondition, target, displayType, damageType;
    float needMoral;
    int type, range, lifeRound;
    float speed, baseCure, baseDamage1, baseDamage2, forceEffect, intelEffect;
} SkillPart;

typedef struct { int id; SkillPart part[2]; } SkillDesc;

typedef struct { int id; float begin, end, step, baseValue, stepValue; } SkillCondition;

typedef struct {
    int id, type, team, condition, renewRound, keepRound, target;
    float pkChance; int pkKilled;
    float resistDebuff, damageToSexUp, magicDamageUp, magicResist, physicalUp, physicalResist;
    float physicalDefence, qiangResist, qiResist, gongResist, troopBuffs, speed, critChance;
    float shieldChance, hujia, pojia, kangxing, pofa, tiebi, chuantou;
    float attrValue, attrChance, attrRange, attrParam;
} PassiveDesc;

typedef struct { int id; float x[5], z[5]; } PathDesc;
typedef struct { int id; float restraint[3]; } RestraintDesc;
typedef struct { int id; float force; } SpecialAttackDesc;
typedef struct { int id, path; float moveSpeed; } ZhanfaDesc;
typedef struct { int id; float v[20]; } WeatherDesc;   /* cure, physics, hand2hand, tuji, yingji,
                                                          qiangji, sheji, guanshe, magic, skill, dot,
                                                          fire, lighting, ice, poision, dantiao,
                                                          speed, force, intelligent, troops */
typedef struct {
    int csvid, side, militype; float wuli, zhili, bingli, attackRange, speed;
    int skillId, ability, lifeRound, inheritBuff, inheritWu, inheritZhi, inheritBing;
    int passive[3];
} GolemDesc;
typedef struct {
    int csvid, type, findType, findSide, maxTarget; float range; int miliFilter;
    float posx, posy, param1, param2, param3;
} EquipTriggerDesc;
typedef struct {
    int csvid, type, lifeRound; float effect; int findType, findSide, maxTarget; float range;
    int miliFilter; float posx, posy, param1, param2; int golemCsvid, attachToCreature;
} EquipEffectDesc;
typedef struct { int id, idx, type, hasSelf, inCondition, condition; } TargetFilter;
typedef struct { int id, idx, type; } TargetSort;
typedef struct { int id, type, normalized, hun; } JianghunRule;

/* ------------------------------------------------------------------------------------------ */
/* battle state                                                                                 */

typedef struct {
    int gid, side, index, active, alive, created;
    float force, intel, baseForce, baseIntel, hp, maxHp;
    float forceMul, intelMul; int forceRounds, intelRounds;
    int skillId, miliType, zhanfa, nation, csvid, level, skillPriority, gender, ability;
    int equipId, jianghunType;
    float x, y, dirx, diry, attackRange, speed;
    int passives[MAX_PASSIVES]; int passiveCount;
    int jhPassives[MAX_PASSIVES]; int jhPassiveCount;
    int engaged, state, targetDir, lastTarget;
    float damageDealt, damageTaken;
} Warrior;

typedef struct { int skillIndex, param1, targetId; float detail; } ActionTarget;
typedef struct {
    int warriorId, type, value; float x, y; int firstTarget, targetCount;
} Action;

typedef struct {
    int gid, alive, triggered, lifeRound, bornRound, side;
    float x, y;
} Equipment;
typedef struct {
    int equipGid, type, lifeRound; float effect; int attachToCreature, creatureGid, findType, findSide;
    int maxTarget; float range; int miliFilter; float x, y; float param[10];
} EquipEffect;

typedef struct { int gid, state; float hp, force, intel, x, y, morale; } VerifyEntry;
typedef struct { int first, count; } VerifyFrame;
typedef struct { int side, frame, caster; } SkillCast;

static VEC(DamageParams) g_damageParams;
static VEC(SkillDesc) g_skills;
static VEC(SkillCondition) g_conditions;
static VEC(PassiveDesc) g_passives;
static VEC(PathDesc) g_paths;
static VEC(RestraintDesc) g_restraints;
static VEC(SpecialAttackDesc) g_specialAttacks;
static VEC(ZhanfaDesc) g_zhanfa;
static VEC(WeatherDesc) g_weathers;
static VEC(GolemDesc) g_golems;
static VEC(EquipTriggerDesc) g_csvTriggers;
static VEC(EquipEffectDesc) g_csvEffects;
static VEC(TargetFilter) g_targetFilters;
static VEC(TargetSort) g_targetSorts;
static VEC(JianghunRule) g_jianghunRules;

static VEC(Warrior) g_warriors;
static VEC(Action) g_actions;
static VEC(ActionTarget) g_actionTargets;
static VEC(Equipment) g_equipments;
static VEC(EquipEffect) g_equipEffects;
static VEC(EquipEffect) g_equipTriggers;
static VEC(VerifyEntry) g_verifyEntries;
static VEC(VerifyFrame) g_verifyFrames;
static VEC(SkillCast) g_skillCasts;

static float g_techRestraint[SIDE_COUNT][3] = { { 1, 1, 1 }, { 1, 1, 1 }, { 1, 1, 1 } };
static float g_morale[SIDE_COUNT];
static int g_drumHits[SIDE_COUNT];
static int g_manual[SIDE_COUNT];
static int g_troopLevel[SIDE_COUNT];
static int g_troopZhanli[SIDE_COUNT];
static int g_zhanliLevel[SIDE_COUNT];
static float g_jianghun[SIDE_COUNT];
static int g_maxJianghun = 100;
static int g_openedCount[2] = { -1, -1 };
static int g_neutralBelong = -1;
static int g_framesPerSecond = 5;
static int g_limitRound = 300;
static int g_runMode = RM_MANUAL;
static int g_openLog = 0;
static int g_weatherId = 0;
static float g_areaBack[2], g_areaFront[2];
static int g_hasArea = 0;

static int g_round = 0;
static int g_started = 0;
static int g_finished = 0;
static int g_redWin = 0;
static int g_pkOpen = 0;
static int g_pkDone = 0;
static int g_pkPending = -1;         /* red gid of a started duel, ended next round */
static int g_pkTarget = -1;
static int g_nextEquipGid = GID_BASE_EQUIP;
static unsigned int g_rand = 1;

static const char *g_strings[] = { "LogicDll stand-in", "red", "blue", "neutral" };

/* ------------------------------------------------------------------------------------------ */
/* helpers                                                                                      */

static float frand(void)
{
    g_rand = g_rand * 1103515245u + 12345u;
    return (float)((g_rand >> 8) & 0xFFFF) / 65536.0f;
}

static float clampf(float v, float lo, float hi)
{
    return v < lo ? lo : (v > hi ? hi : v);
}

static int gid_base(int side)
{
    return side == SIDE_RED ? 0 : (side == SIDE_BLUE ? GID_BASE_BLUE : GID_BASE_NEUTRAL);
}

static int side_of_gid(int gid)
{
    if (gid >= GID_BASE_EQUIP) return SIDE_NEUTRAL;
    if (gid >= GID_BASE_NEUTRAL) return SIDE_NEUTRAL;
    if (gid >= GID_BASE_BLUE) return SIDE_BLUE;
    return SIDE_RED;
}

static Warrior *find_warrior(int gid)
{
    for (int i = 0; i < g_warriors.count; i++)
        if (g_warriors.items[i].gid == gid) return &g_warriors.items[i];
    return NULL;
}

/* The side a warrior fights for: neutral ones join the side they belong to, if any. */
static int fighting_side(const Warrior *w)
{
    if (w->side == SIDE_NEUTRAL) return g_neutralBelong;
    return w->side;
}

static int is_enemy(const Warrior *a, const Warrior *b)
{
    int sa = fighting_side(a), sb = fighting_side(b);
    if (sa < 0 || sb < 0) return 0;
    return sa != sb;
}

static int fights(const Warrior *w)
{
    return w->active && w->alive && fighting_side(w) >= 0;
}

static const DamageParams *damage_params(void)
{
    return g_damageParams.count > 0 ? &g_damageParams.items[0] : NULL;
}

static SkillDesc *find_skill(int id)
{
    for (int i = 0; i < g_skills.count; i++)
        if (g_skills.items[i].id == id) return &g_skills.items[i];
    return NULL;
}

static const SkillPart *skill_part(int id, int idx)
{
    SkillDesc *s = find_skill(id);
    if (!s || idx < 0 || idx > 1 || !s->part[idx].used) return NULL;
    return &s->part[idx];
}

static const SkillCondition *find_condition(int id)
{
    for (int i = 0; i < g_conditions.count; i++)
        if (g_conditions.items[i].id == id) return &g_conditions.items[i];
    return NULL;
}

static PassiveDesc *find_passive(int id)
{
    for (int i = 0; i < g_passives.count; i++)
        if (g_passives.items[i].id == id) return &g_passives.items[i];
    return NULL;
}

static PassiveDesc *add_or_find_passive(int id)
{
    PassiveDesc *p = find_passive(id);
    if (!p) {
        PassiveDesc d;
        memset(&d, 0, sizeof(d));
        d.id = id;
        VEC_PUSH(g_passives, d);
        p = &g_passives.items[g_passives.count - 1];
    }
    return p;
}

static const WeatherDesc *current_weather(void)
{
    if (g_weatherId <= 0) return NULL;
    for (int i = 0; i < g_weathers.count; i++)
        if (g_weathers.items[i].id == g_weatherId) return &g_weathers.items[i];
    return NULL;
}

/* Weather factor by column (see WeatherDesc); 1 without weather or when the column is 0. */
static float weather_factor(int column)
{
    const WeatherDesc *w = current_weather();
    if (!w || w->v[column] == 0.0f) return 1.0f;
    return w->v[column];
}

static float passive_sum(const Warrior *w, size_t offset)
{
    float sum = 0.0f;
    for (int i = 0; i < w->passiveCount; i++) {
        PassiveDesc *p = find_passive(w->passives[i]);
        if (p) sum += *(const float *)((const char *)p + offset);
    }
    return sum;
}

#define PASSIVE_SUM(w, field) passive_sum((w), offsetof(PassiveDesc, field))

static float dist2(float ax, float ay, float bx, float by)
{
    float dx = ax - bx, dy = ay - by;
    return dx * dx + dy * dy;
}

static int is_ranged(const Warrior *w)
{
    return w->miliType == MT_GONG || w->miliType == MT_TOWER || w->miliType == MT_TURRET;
}

static int is_static(const Warrior *w)
{
    return w->miliType == MT_TOWER || w->miliType == MT_TURRET || w->speed <= 0.0f;
}

static float attack_range(const Warrior *w)
{
    const DamageParams *dp = damage_params();
    if (w->attackRange > 0.0f) return w->attackRange;
    if (is_ranged(w)) return (dp && dp->archerShootRadius > 0.0f) ? dp->archerShootRadius : 25.0f;
    return (dp && dp->hand2HandRadius > 0.0f) ? dp->hand2HandRadius : 3.0f;
}

/* ------------------------------------------------------------------------------------------ */
/* actions and verify frames                                                                    */

static int add_action(int warriorId, int type, int value, float x, float y)
{
    Action a;
    a.warriorId = warriorId;
    a.type = type;
    a.value = value;
    a.x = x;
    a.y = y;
    a.firstTarget = g_actionTargets.count;
    a.targetCount = 0;
    VEC_PUSH(g_actions, a);
    return g_actions.count - 1;
}

static void add_target(int action, int skillIndex, int param1, int targetId, float detail)
{
    ActionTarget t;
    t.skillIndex = skillIndex;
    t.param1 = param1;
    t.targetId = targetId;
    t.detail = detail;
    VEC_PUSH(g_actionTargets, t);
    g_actions.items[action].targetCount++;
}

static void record_verify_frame(void)
{
    VerifyFrame f;
    f.first = g_verifyEntries.count;
    f.count = 0;
    for (int i = 0; i < g_warriors.count; i++) {
        Warrior *w = &g_warriors.items[i];
        if (!w->active) continue;
        VerifyEntry e;
        e.gid = w->gid;
        e.state = w->alive ? w->state : VS_DEAD;
        e.hp = w->hp;
        e.force = w->force;
        e.intel = w->intel;
        e.x = w->x;
        e.y = w->y;
        e.morale = g_morale[w->side];
        VEC_PUSH(g_verifyEntries, e);
        f.count++;
    }
    VEC_PUSH(g_verifyFrames, f);
}

/* ------------------------------------------------------------------------------------------ */
/* rules                                                                                        */

static void refresh_attributes(Warrior *w)
{
    if (w->forceRounds > 0 && --w->forceRounds == 0) w->forceMul = 1.0f;
    if (w->intelRounds > 0 && --w->intelRounds == 0) w->intelMul = 1.0f;
    w->force = w->baseForce * w->forceMul * weather_factor(17);
    w->intel = w->baseIntel * w->intelMul * weather_factor(18);
}

static void gain_jianghun(Warrior *attacker, float damage)
{
    int side = fighting_side(attacker);
    if (side < 0 || side > SIDE_BLUE) return;
    float gained = 0.0f;
    for (int i = 0; i < g_jianghunRules.count; i++) {
        JianghunRule *r = &g_jianghunRules.items[i];
        if (r->type == 0 && r->normalized > 0) gained += damage * (float)r->hun / (float)r->normalized;
    }
    if (gained <= 0.0f) return;
    g_jianghun[side] += gained;
    if (attacker->jhPassiveCount > 0 || attacker->jianghunType > 0)
        add_action(attacker->gid, ACT_JIANGHUN, (int)(gained + 0.5f), attacker->x, attacker->y);
}

static void kill_if_dead(Warrior *victim, int killerSkill)
{
    if (victim->alive && victim->hp <= 0.0f) {
        victim->hp = 0.0f;
        victim->alive = 0;
        victim->state = VS_DEAD;
        add_action(victim->gid, ACT_DEATH, killerSkill, victim->x, victim->y);
    }
}

/* Physical damage of one attack by the simple rule: the attacker's troops and force against the
   defender's force, raised by morale, restraint and passives. */
static float physical_damage(Warrior *a, Warrior *d)
{
    const DamageParams *dp = damage_params();
    float hpCoef = (dp && dp->hpTroopsCoef > 0.0f) ? dp->hpTroopsCoef : 0.05f;
    float defCoef = (dp && dp->defForceCoef > 0.0f) ? dp->defForceCoef : 1.0f;
    float troops = a->hp > 1.0f ? a->hp : 1.0f;
    float force = a->force > 1.0f ? a->force : 1.0f;
    float defForce = d->force * defCoef;
    float dmg = troops * hpCoef * (2.0f * force / (force + (defForce > 1.0f ? defForce : 1.0f)));
    int side = fighting_side(a);
    dmg *= 1.0f + g_morale[side < 0 ? SIDE_NEUTRAL : side] / (2.0f * MAX_MORALE);

    /* spear beats cavalry, cavalry beats archers, archers beat spears */
    int am = a->miliType, dm = d->miliType;
    if (am <= MT_QI && dm <= MT_QI) {
        float r = 1.0f;
        for (int i = 0; i < g_restraints.count; i++)
            if (g_restraints.items[i].id == am) r = g_restraints.items[i].restraint[dm];
        if (r == 1.0f && ((am == MT_QIANG && dm == MT_QI) || (am == MT_QI && dm == MT_GONG) ||
                          (am == MT_GONG && dm == MT_QIANG)))
            r = 1.2f;
        if (side >= 0 && side < SIDE_COUNT) {
            if (am == MT_QIANG && dm == MT_QI) r *= g_techRestraint[side][0];
            if (am == MT_QI && dm == MT_GONG) r *= g_techRestraint[side][1];
            if (am == MT_GONG && dm == MT_QIANG) r *= g_techRestraint[side][2];
        }
        dmg *= r;
    }
    for (int i = 0; i < g_specialAttacks.count; i++)
        if (g_specialAttacks.items[i].id == a->csvid) dmg *= 1.0f + g_specialAttacks.items[i].force;

    dmg *= 1.0f + PASSIVE_SUM(a, physicalUp);
    dmg *= 1.0f - clampf(PASSIVE_SUM(d, physicalResist) + PASSIVE_SUM(d, physicalDefence), 0.0f, 0.8f);
    if (dm == MT_QIANG) dmg *= 1.0f - clampf(PASSIVE_SUM(d, qiangResist), 0.0f, 0.8f);
    if (dm == MT_QI) dmg *= 1.0f - clampf(PASSIVE_SUM(d, qiResist), 0.0f, 0.8f);
    if (dm == MT_GONG) dmg *= 1.0f - clampf(PASSIVE_SUM(d, gongResist), 0.0f, 0.8f);
    dmg *= weather_factor(1);

    int la = g_troopLevel[side < 0 ? SIDE_NEUTRAL : side];
    int ds = fighting_side(d);
    int ld = g_troopLevel[ds < 0 ? SIDE_NEUTRAL : ds];
    dmg *= clampf(1.0f + 0.02f * (float)(la - ld), 0.5f, 1.5f);

    dmg *= 0.9f + 0.2f * frand();
    return dmg < 1.0f ? 1.0f : floorf(dmg);
}

static float skill_damage_value(const SkillPart *p, float attr)
{
    const DamageParams *dp = damage_params();
    float ratio = (dp && dp->intelRatio > 0.0f) ? dp->intelRatio : 1.0f;
    return p->baseDamage1 + p->baseDamage2 * attr * ratio / 100.0f;
}

static float skill_cure_value(const SkillPart *p, float intel)
{
    return p->baseCure * (1.0f + intel / 100.0f);
}

static void skill_time(const SkillPart *p, float intel, int *base, int *add)
{
    *base = p->lifeRound;
    *add = 0;
    const SkillCondition *c = find_condition(p->exCondition);
    if (c && c->step > 0.0f) {
        float v = clampf(intel, c->begin, c->end > c->begin ? c->end : intel);
        *add = (int)(c->baseValue + floorf((v - c->begin) / c->step) * c->stepValue);
        if (*add < 0) *add = 0;
    }
}

static int part_positive(const SkillPart *p)
{
    return (p->type & (STB_CURE | STB_STRENGTHEN)) != 0 && (p->type & (STB_DAMAGE | STB_WEAKEN)) == 0;
}

static float sort_key(const TargetSort *s, const Warrior *caster, const Warrior *w)
{
    switch (s ? s->type : 0) {
    case 1: return w->hp;                    /* weakest first */
    case 2: return -w->hp;                   /* strongest first */
    case 3: return -w->force;
    case 4: return -w->intel;
    default: return dist2(caster->x, caster->y, w->x, w->y);
    }
}

/* The targets of one skill part: enemies for harm, allies for help, up to its range in number,
   nearest first unless a sort rule says otherwise. Returns the count written to out. */
static int select_skill_targets(const Warrior *caster, int skillId, int idx, const SkillPart *p, int *out)
{
    int positive = part_positive(p);
    int want = p->range > 0 ? p->range : 1;
    if (want > MAX_SKILL_TARGETS) want = MAX_SKILL_TARGETS;
    const TargetSort *sort = NULL;
    const TargetFilter *filter = NULL;
    for (int i = 0; i < g_targetSorts.count; i++)
        if (g_targetSorts.items[i].id == skillId && g_targetSorts.items[i].idx == idx) sort = &g_targetSorts.items[i];
    for (int i = 0; i < g_targetFilters.count; i++)
        if (g_targetFilters.items[i].id == skillId && g_targetFilters.items[i].idx == idx) filter = &g_targetFilters.items[i];

    int cand[256];
    float key[256];
    int n = 0;
    for (int i = 0; i < g_warriors.count && n < 256; i++) {
        Warrior *w = &g_warriors.items[i];
        if (!fights(w)) continue;
        if (positive ? is_enemy(caster, w) : !is_enemy(caster, w)) continue;
        if (w->gid == caster->gid && filter && !filter->hasSelf) continue;
        if (filter && filter->type > 0 && filter->type <= 3 && w->miliType != filter->type - 1) continue;
        cand[n] = w->gid;
        key[n] = sort_key(sort, caster, w);
        n++;
    }
    /* selection by key */
    int count = 0;
    while (count < want && n > 0) {
        int best = 0;
        for (int i = 1; i < n; i++)
            if (key[i] < key[best]) best = i;
        out[count++] = cand[best];
        cand[best] = cand[n - 1];
        key[best] = key[n - 1];
        n--;
    }
    return count;
}

/* A new living equipment of a side at (x, y), born this round, with the next equipment id. */
static Equipment new_equipment(int lifeRound, int side, float x, float y)
{
    Equipment q;
    memset(&q, 0, sizeof(q));
    q.gid = g_nextEquipGid++;
    q.alive = 1;
    q.lifeRound = lifeRound;
    q.bornRound = g_round;
    q.side = side;
    q.x = x;
    q.y = y;
    return q;
}

/* An equipment laid by a skill, with the effects its table rows (AddCSVEquipEffect) give it;
   it belongs to the caster's side. Returns its id, or -1 when the tables know no such effect. */
static int create_skill_equipment(int csvid, int side, float x, float y)
{
    int found = 0;
    for (int i = 0; i < g_csvEffects.count; i++)
        if (g_csvEffects.items[i].csvid == csvid) found = 1;
    if (!found) return -1;
    Equipment q = new_equipment(0, side, x, y);
    for (int i = 0; i < g_csvEffects.count; i++) {
        EquipEffectDesc *d = &g_csvEffects.items[i];
        if (d->csvid != csvid) continue;
        if (d->lifeRound > q.lifeRound) q.lifeRound = d->lifeRound;
        EquipEffect e = { q.gid, d->type, d->lifeRound, d->effect, d->attachToCreature, -1, d->findType,
            d->findSide, d->maxTarget, d->range, d->miliFilter, x, y,
            { d->param1, d->param2, 0, 0, 0, 0, 0, 0, 0, 0 } };
        VEC_PUSH(g_equipEffects, e);
    }
    for (int i = 0; i < g_csvTriggers.count; i++) {
        EquipTriggerDesc *d = &g_csvTriggers.items[i];
        if (d->csvid != csvid) continue;
        EquipEffect e = { q.gid, d->type, 0, 0.0f, 0, -1, d->findType, d->findSide, d->maxTarget, d->range,
            d->miliFilter, x, y, { d->param1, d->param2, d->param3, 0, 0, 0, 0, 0, 0, 0 } };
        VEC_PUSH(g_equipTriggers, e);
    }
    VEC_PUSH(g_equipments, q);
    return q.gid;
}

static void cast_skill(Warrior *caster, int side, int record)
{
    SkillDesc *s = find_skill(caster->skillId);
    if (!s || !s->part[0].used) return;
    g_morale[side] -= s->part[0].needMoral;
    if (g_morale[side] < 0.0f) g_morale[side] = 0.0f;
    caster->state = VS_SKILL;
    if (s->part[0].weatherId > 0) g_weatherId = s->part[0].weatherId;
    if (record) VEC_PUSH(g_skillCasts, ((SkillCast){ side, g_round, caster->gid }));

    int act = add_action(caster->gid, ACT_SKILL, caster->skillId, caster->x, caster->y);
    int dead[64];
    int deadCount = 0;
    for (int idx = 0; idx < 2; idx++) {
        const SkillPart *p = &s->part[idx];
        if (!p->used) continue;
        int targets[MAX_SKILL_TARGETS];
        int n = select_skill_targets(caster, caster->skillId, idx, p, targets);
        for (int t = 0; t < n; t++) {
            Warrior *w = find_warrior(targets[t]);
            if (!w) continue;
            float value = 0.0f;
            if (p->type & STB_CURE) {
                value = skill_cure_value(p, caster->intel) * weather_factor(0);
                w->hp += value;
                if (w->hp > w->maxHp) w->hp = w->maxHp;
            } else if ((p->type & STB_DAMAGE) || (p->baseDamage1 > 0.0f || p->baseDamage2 > 0.0f)) {
                float attr = p->forceEffect != 0.0f && p->intelEffect == 0.0f ? caster->force : caster->intel;
                value = skill_damage_value(p, attr) * weather_factor(9);
                value *= 1.0f + PASSIVE_SUM(caster, magicDamageUp);
                value *= 1.0f - clampf(PASSIVE_SUM(w, magicResist), 0.0f, 0.8f);
                if (value < 1.0f) value = 1.0f;
                value = floorf(value);
                w->hp -= value;
                w->damageTaken += value;
                caster->damageDealt += value;
                gain_jianghun(caster, value);
                if (w->hp <= 0.0f && deadCount < 64) dead[deadCount++] = w->gid;
            }
            int rounds = 0, addRounds = 0;
            skill_time(p, caster->intel, &rounds, &addRounds);
            rounds += addRounds;
            if (rounds <= 0) rounds = 1;
            if ((p->type & (STB_STRENGTHEN | STB_WEAKEN)) != 0) {
                float resist = (p->type & STB_WEAKEN) ? clampf(PASSIVE_SUM(w, resistDebuff), 0.0f, 1.0f) : 0.0f;
                if (p->forceEffect != 0.0f) {
                    w->forceMul = 1.0f + (p->forceEffect - 1.0f) * (1.0f - resist);
                    w->forceRounds = rounds + 1;
                }
                if (p->intelEffect != 0.0f) {
                    w->intelMul = 1.0f + (p->intelEffect - 1.0f) * (1.0f - resist);
                    w->intelRounds = rounds + 1;
                }
                w->force = w->baseForce * w->forceMul * weather_factor(17);
                w->intel = w->baseIntel * w->intelMul * weather_factor(18);
                if (value == 0.0f) {
                    float mul = p->forceEffect != 0.0f ? w->forceMul : w->intelMul;
                    value = fabsf(mul - 1.0f) * 100.0f;
                }
            }
            add_target(act, idx, 0, w->gid, value);
        }
        /* a skill that lays equipment (a trap) puts it at its first target: the entry names the
           effect slot (1-based) in param1 and carries the new equipment's id */
        for (int e = 0; e < 3 && n > 0; e++) {
            if (p->equipEffect[e] <= 0) continue;
            Warrior *t = find_warrior(targets[0]);
            if (!t) break;
            int eq = create_skill_equipment(p->equipEffect[e], side, t->x, t->y);
            if (eq >= 0) add_target(act, idx, e + 1, t->gid, (float)eq);
        }
    }
    for (int i = 0; i < deadCount; i++) {
        Warrior *w = find_warrior(dead[i]);
        if (w) kill_if_dead(w, caster->skillId);
    }
}

static int can_cast(const Warrior *w, int side)
{
    if (!fights(w) || w->skillId <= 0) return 0;
    SkillDesc *s = find_skill(w->skillId);
    if (!s || !s->part[0].used) return 0;
    return g_morale[side] + 0.0001f >= s->part[0].needMoral;
}

/* The first warrior of the side, by skill priority, whose skill its side can pay for. */
static Warrior *auto_caster(int side)
{
    Warrior *best = NULL;
    for (int i = 0; i < g_warriors.count; i++) {
        Warrior *w = &g_warriors.items[i];
        if (w->side != side || !can_cast(w, side)) continue;
        if (!best || w->skillPriority < best->skillPriority) best = w;
    }
    return best;
}

static Warrior *nearest_enemy(const Warrior *w)
{
    Warrior *best = NULL;
    float bestD = 0.0f;
    for (int i = 0; i < g_warriors.count; i++) {
        Warrior *o = &g_warriors.items[i];
        if (!fights(o) || !is_enemy(w, o)) continue;
        float d = dist2(w->x, w->y, o->x, o->y);
        if (!best || d < bestD) { best = o; bestD = d; }
    }
    return best;
}

static void clamp_to_area(Warrior *w)
{
    if (!g_hasArea) return;
    float minx = fminf(g_areaBack[0], g_areaFront[0]), maxx = fmaxf(g_areaBack[0], g_areaFront[0]);
    float miny = fminf(g_areaBack[1], g_areaFront[1]), maxy = fmaxf(g_areaBack[1], g_areaFront[1]);
    if (maxx > minx) w->x = clampf(w->x, minx, maxx);
    if (maxy > miny) w->y = clampf(w->y, miny, maxy);
}

static void step_warrior(Warrior *w)
{
    Warrior *e = nearest_enemy(w);
    if (!e) { w->state = VS_NONE; return; }
    float dx = e->x - w->x, dy = e->y - w->y;
    float d = sqrtf(dx * dx + dy * dy);
    if (d > 0.0001f) { w->dirx = dx / d; w->diry = dy / d; }
    float range = attack_range(w);
    if (d > range) {
        if (is_static(w)) { w->state = VS_NONE; return; }
        float speed = w->speed * weather_factor(16) * (1.0f + PASSIVE_SUM(w, speed));
        for (int i = 0; i < g_zhanfa.count; i++)
            if (g_zhanfa.items[i].id == w->zhanfa && g_zhanfa.items[i].moveSpeed > 0.0f)
                speed *= g_zhanfa.items[i].moveSpeed;
        float step = fminf(speed, d - range * 0.8f);
        if (step < 0.0f) step = 0.0f;
        w->x += w->dirx * step;
        w->y += w->diry * step;
        clamp_to_area(w);
        w->state = VS_MOVE;
        w->engaged = 0;
        add_action(w->gid, ACT_MOVE_TO, 0, w->x, w->y);
        return;
    }

    int dtype;
    if (is_ranged(w)) dtype = DT_SHEJI;
    else if (w->miliType == MT_QI && !w->engaged) dtype = DT_TUJI;
    else if (w->miliType == MT_QIANG && e->miliType == MT_QI && !e->engaged) dtype = DT_YINGJI;
    else dtype = DT_HAND2HAND;
    w->engaged = 1;
    w->state = VS_ATTACK;
    w->lastTarget = e->gid;

    float dmg = physical_damage(w, e);
    int crit = 0;
    int critPassive = 0;
    for (int i = 0; i < w->passiveCount; i++) {
        PassiveDesc *p = find_passive(w->passives[i]);
        if (p && p->critChance > 0.0f && frand() < p->critChance) { crit = 1; critPassive = p->id; break; }
    }
    if (crit) dmg = floorf(dmg * 1.5f);
    int act = add_action(w->gid, ACT_ATTACK, dtype, w->x, w->y);
    add_target(act, 0, 0, e->gid, dmg);
    e->hp -= dmg;
    e->damageTaken += dmg;
    w->damageDealt += dmg;
    if (crit) {
        int pa = add_action(w->gid, ACT_PASSIVE, critPassive, w->x, w->y);
        add_target(pa, 0, 0, e->gid, dmg);
    }
    gain_jianghun(w, dmg);
    kill_if_dead(e, 0);
}

static void run_equipments(void)
{
    for (int i = 0; i < g_equipments.count; i++) {
        Equipment *q = &g_equipments.items[i];
        if (!q->alive) continue;
        if (q->lifeRound > 0 && g_round - q->bornRound >= q->lifeRound) {
            q->alive = 0;
            add_action(q->gid, ACT_EQUIP, -1, q->x, q->y);
            continue;
        }
        if (q->triggered) continue;
        /* a trap goes off when a warrior of another side than its owner comes within its range */
        float range = 5.0f;
        for (int t = 0; t < g_equipTriggers.count; t++) {
            EquipEffect *tr = &g_equipTriggers.items[t];
            if (tr->equipGid == q->gid && tr->range > 0.0f) range = tr->range;
        }
        Warrior *victim = NULL;
        for (int k = 0; k < g_warriors.count; k++) {
            Warrior *w = &g_warriors.items[k];
            if (!fights(w) || fighting_side(w) == q->side) continue;
            if (dist2(w->x, w->y, q->x, q->y) <= range * range) { victim = w; break; }
        }
        if (!victim) continue;
        q->triggered = 1;
        int a = add_action(q->gid, ACT_EQUIP, 0, q->x, q->y);
        add_target(a, 0, 0, victim->gid, (float)victim->gid);
        for (int e = 0; e < g_equipEffects.count; e++) {
            EquipEffect *ef = &g_equipEffects.items[e];
            if (ef->equipGid != q->gid) continue;
            float r = ef->range > 0.0f ? ef->range : range;
            int maxT = ef->maxTarget > 0 ? ef->maxTarget : 5;
            int trig = add_action(q->gid, ACT_EQUIP_TRIGGER, ef->type, q->x, q->y);
            int eff = add_action(q->gid, ACT_EQUIP_EFFECT, ef->type, q->x, q->y);
            if (ef->type == TE_CREATE) {
                /* a golem of the trap's side, from its table row */
                for (int gi = 0; gi < g_golems.count; gi++) {
                    GolemDesc *g = &g_golems.items[gi];
                    if (g->csvid != (int)ef->effect) continue;
                    int side = q->side >= 0 && q->side < SIDE_COUNT ? q->side : g->side;
                    Warrior w;
                    memset(&w, 0, sizeof(w));
                    int count = 0;
                    for (int k = 0; k < g_warriors.count; k++) if (g_warriors.items[k].side == side) count++;
                    w.gid = gid_base(side) + count + 1;
                    w.side = side;
                    w.index = count;
                    w.active = w.alive = 1;
                    w.created = 1;
                    w.baseForce = w.force = g->wuli;
                    w.baseIntel = w.intel = g->zhili;
                    w.hp = w.maxHp = g->bingli > 0.0f ? g->bingli : 100.0f;
                    w.forceMul = w.intelMul = 1.0f;
                    w.miliType = g->militype;
                    w.skillId = g->skillId;
                    w.csvid = g->csvid;
                    w.attackRange = g->attackRange;
                    w.speed = g->speed;
                    w.x = q->x;
                    w.y = q->y;
                    w.state = VS_BORN;
                    w.lastTarget = -1;
                    VEC_PUSH(g_warriors, w);
                    add_target(eff, 0, 0, w.gid, w.hp);
                    break;
                }
                continue;
            }
            int hit = 0;
            for (int k = 0; k < g_warriors.count && hit < maxT; k++) {
                Warrior *w = &g_warriors.items[k];
                if (!fights(w)) continue;
                int friendly = fighting_side(w) == q->side;
                if ((ef->type == TE_CURE || ef->type == TE_BUFF) ? !friendly : friendly) continue;
                if (dist2(w->x, w->y, q->x, q->y) > r * r) continue;
                hit++;
                if (ef->type == TE_DAMAGE || ef->type == TE_BATTLE) {
                    float dmg = floorf(ef->effect > 1.0f ? ef->effect : w->maxHp * (ef->effect > 0 ? ef->effect : 0.1f));
                    add_target(trig, 0, 0, w->gid, dmg);
                    add_target(eff, 0, 0, w->gid, dmg);
                    w->hp -= dmg;
                    kill_if_dead(w, 0);
                } else if (ef->type == TE_CURE) {
                    float cure = floorf(ef->effect > 1.0f ? ef->effect : w->maxHp * (ef->effect > 0 ? ef->effect : 0.1f));
                    w->hp = fminf(w->maxHp, w->hp + cure);
                    add_target(trig, 0, 0, w->gid, cure);
                    add_target(eff, 0, 0, w->gid, cure);
                } else if (ef->type == TE_BUFF) {
                    float mul = ef->effect > 0.0f ? ef->effect : 1.1f;
                    w->forceMul = mul;
                    w->forceRounds = ef->lifeRound > 0 ? ef->lifeRound : 5;
                    w->force = w->baseForce * w->forceMul;
                    add_target(trig, 0 /* EWAI_Wu */, 0, w->gid, mul);
                    add_target(eff, 0, 0, w->gid, mul);
                } else {
                    add_target(trig, 0, 0, w->gid, ef->effect);
                    add_target(eff, 0, 0, w->gid, ef->effect);
                }
            }
        }
    }
}

static float side_hp(int side, float *maxHp, int *alive, int *total)
{
    float hp = 0.0f;
    *maxHp = 0.0f;
    *alive = 0;
    *total = 0;
    for (int i = 0; i < g_warriors.count; i++) {
        Warrior *w = &g_warriors.items[i];
        if (!w->active || w->created || fighting_side(w) != side || w->side == SIDE_NEUTRAL) continue;
        (*total)++;
        *maxHp += w->maxHp;
        if (w->alive) { hp += w->hp; (*alive)++; }
    }
    return hp;
}

static void finish(int redWins)
{
    g_finished = 1;
    g_redWin = redWins;
    int winner = redWins ? SIDE_RED : SIDE_BLUE;
    for (int i = 0; i < g_warriors.count; i++) {
        Warrior *w = &g_warriors.items[i];
        if (fights(w) && fighting_side(w) == winner)
            add_action(w->gid, ACT_WIN, winner, w->x, w->y);
    }
}

static void check_finished(void)
{
    int aliveCount[2] = { 0, 0 };
    for (int i = 0; i < g_warriors.count; i++) {
        Warrior *w = &g_warriors.items[i];
        int s = fighting_side(w);
        if (fights(w) && (s == SIDE_RED || s == SIDE_BLUE) && w->side != SIDE_NEUTRAL) aliveCount[s]++;
    }
    if (aliveCount[SIDE_BLUE] == 0) { finish(1); return; }
    if (aliveCount[SIDE_RED] == 0) { finish(0); return; }
    if (g_limitRound > 0 && g_round >= g_limitRound) {
        /* time is up: the side with the larger share of its troops left wins; a tie keeps the
           defender (blue) */
        float maxR, maxB; int a, t;
        float hpR = side_hp(SIDE_RED, &maxR, &a, &t);
        float hpB = side_hp(SIDE_BLUE, &maxB, &a, &t);
        float shareR = maxR > 0.0f ? hpR / maxR : 0.0f;
        float shareB = maxB > 0.0f ? hpB / maxB : 0.0f;
        finish(shareR > shareB);
    }
}

static void run_duel(void)
{
    if (g_pkPending >= 0) {
        Warrior *r = find_warrior(g_pkPending), *b = find_warrior(g_pkTarget);
        g_pkPending = -1;
        if (!r || !b) return;
        /* the stronger general wins the duel; the loser's troops take the blow */
        Warrior *win = (r->force + r->intel * 0.2f >= b->force + b->intel * 0.2f) ? r : b;
        Warrior *lose = win == r ? b : r;
        float dmg = floorf(lose->maxHp * clampf((win->force - lose->force) / 200.0f + 0.2f, 0.1f, 0.6f));
        lose->hp -= dmg;
        int killed = lose->hp <= 0.0f;
        int act = add_action(r->gid, ACT_PK_END, killed ? 0 : 1, r->x, r->y);
        add_target(act, 0, 0, lose->gid, dmg);
        int a2 = add_action(win->gid, ACT_ATTACK, DT_PK, win->x, win->y);
        add_target(a2, 0, 0, lose->gid, dmg);
        kill_if_dead(lose, 0);
        return;
    }
    if (!g_pkOpen || g_pkDone) return;
    /* a duel starts once the first red general stands within reach of a blue one */
    for (int i = 0; i < g_warriors.count; i++) {
        Warrior *r = &g_warriors.items[i];
        if (!fights(r) || r->side != SIDE_RED || r->created) continue;
        Warrior *e = nearest_enemy(r);
        if (!e || e->side != SIDE_BLUE || e->created) continue;
        float range = attack_range(r) > 5.0f ? attack_range(r) : 5.0f;
        if (dist2(r->x, r->y, e->x, e->y) > range * range) continue;
        g_pkDone = 1;
        g_pkPending = r->gid;
        g_pkTarget = e->gid;
        add_action(r->gid, ACT_PK_START, e->gid, r->x, r->y);
        return;
    }
}

/* ------------------------------------------------------------------------------------------ */
/* exports: tables                                                                              */

LD_API int GetResultBuffSize(void)
{
    return (int)(g_actions.count * sizeof(Action) + g_actionTargets.count * sizeof(ActionTarget));
}

LD_API void AddDamageParams(int id, float fDefForceCoef, float fHPTroopsCoef, float fHand2HandRadius,
    float fArcherShootRadius, float fArcherShootRadiusLong, float fSkillRadius, float fMoralIncrease,
    float fQiangjianRadius, float fIntelSkillBaseParam1, float fIntelSkillBaseParam2,
    float fIntelSkillBaseParam3, float fIntelSkillDamageRatioParam, float fSputterRadius,
    float fRealDamageCeof, float fSelfBombRadius)
{
    DamageParams d = { id, fDefForceCoef, fHPTroopsCoef, fHand2HandRadius, fArcherShootRadius,
        fArcherShootRadiusLong, fSkillRadius, fMoralIncrease, fQiangjianRadius, fIntelSkillBaseParam1,
        fIntelSkillBaseParam2, fIntelSkillBaseParam3, fIntelSkillDamageRatioParam, fSputterRadius,
        fRealDamageCeof, fSelfBombRadius };
    for (int i = 0; i < g_damageParams.count; i++)
        if (g_damageParams.items[i].id == id) { g_damageParams.items[i] = d; return; }
    VEC_PUSH(g_damageParams, d);
}

LD_API void AddSkillDescList(int id, int nIndex, int weatherid, int equipEffectId1, int equipEffectId2,
    int equipEffectId3, int nExType, int nExCondition, int nTarget, int nDisplayType, int nDamageType,
    float fNeedMoral, int nType, int nRange, int nLifeRound, float fSpeed, float fBaseCureValue,
    float fBaseDamageValue1, float fBaseDamageValue2, float fForceEffect, float fIntelligenceEffect)
{
    if (nIndex < 0 || nIndex > 1) return;
    SkillDesc *s = find_skill(id);
    if (!s) {
        SkillDesc d;
        memset(&d, 0, sizeof(d));
        d.id = id;
        VEC_PUSH(g_skills, d);
        s = &g_skills.items[g_skills.count - 1];
    }
    SkillPart *p = &s->part[nIndex];
    p->used = (nIndex == 0) || nType != 0 || nTarget != 0 || fBaseDamageValue1 != 0.0f ||
              fBaseDamageValue2 != 0.0f || fBaseCureValue != 0.0f || fForceEffect != 0.0f ||
              fIntelligenceEffect != 0.0f;
    p->weatherId = weatherid;
    p->equipEffect[0] = equipEffectId1;
    p->equipEffect[1] = equipEffectId2;
    p->equipEffect[2] = equipEffectId3;
    p->exType = nExType;
    p->exCondition = nExCondition;
    p->target = nTarget;
    p->displayType = nDisplayType;
    p->damageType = nDamageType;
    p->needMoral = fNeedMoral;
    p->type = nType;
    p->range = nRange;
    p->lifeRound = nLifeRound;
    p->speed = fSpeed;
    p->baseCure = fBaseCureValue;
    p->baseDamage1 = fBaseDamageValue1;
    p->baseDamage2 = fBaseDamageValue2;
    p->forceEffect = fForceEffect;
    p->intelEffect = fIntelligenceEffect;
}

LD_API void AddSkillCondition(int nID, float fBegin, float fEnd, float fStepInterval, float fBaseValue,
    float fStepValue)
{
    SkillCondition c = { nID, fBegin, fEnd, fStepInterval, fBaseValue, fStepValue };
    for (int i = 0; i < g_conditions.count; i++)
        if (g_conditions.items[i].id == nID) { g_conditions.items[i] = c; return; }
    VEC_PUSH(g_conditions, c);
}

LD_API void AddPassiveSkill(int nID, int ePassiveSkill, int nTeam, int nCondition, int nRenewRound,
    int nKeepRound, int nTargetEnemy)
{
    PassiveDesc *p = add_or_find_passive(nID);
    p->type = ePassiveSkill;
    p->team = nTeam;
    p->condition = nCondition;
    p->renewRound = nRenewRound;
    p->keepRound = nKeepRound;
    p->target = nTargetEnemy;
}

LD_API void AddPassiveSkillAttribute(int nID, int ePassiveSkill, float value, float chance, float range,
    float param)
{
    PassiveDesc *p = add_or_find_passive(nID);
    p->type = ePassiveSkill;
    p->attrValue = value;
    p->attrChance = chance;
    p->attrRange = range;
    p->attrParam = param;
}

LD_API void AddPassSkills(int nID, int ePassiveSkill, int nTeam, int nCondition, int nRenewRound,
    int nKeepRound, int nTarget, float fPKChance, int nPKKilled, float fResistDebuff,
    float fDamageToSexUp, float fMagicDamageUp, float fMagicResist, float fPhysicalUp,
    float fPhysicalResist, float fPhysicalDefence, float fQiangResist, float fQiResist,
    float fGongResist, float fTroopBuffs, float fSpeed, float fCritChance, float fShieldChance,
    float fHujia, float fPojia, float fKangxing, float fPofa, float fTiebi, float fChuantou)
{
    AddPassiveSkill(nID, ePassiveSkill, nTeam, nCondition, nRenewRound, nKeepRound, nTarget);
    PassiveDesc *p = add_or_find_passive(nID);
    p->pkChance = fPKChance;
    p->pkKilled = nPKKilled;
    p->resistDebuff = fResistDebuff;
    p->damageToSexUp = fDamageToSexUp;
    p->magicDamageUp = fMagicDamageUp;
    p->magicResist = fMagicResist;
    p->physicalUp = fPhysicalUp;
    p->physicalResist = fPhysicalResist;
    p->physicalDefence = fPhysicalDefence;
    p->qiangResist = fQiangResist;
    p->qiResist = fQiResist;
    p->gongResist = fGongResist;
    p->troopBuffs = fTroopBuffs;
    p->speed = fSpeed;
    p->critChance = fCritChance;
    p->shieldChance = fShieldChance;
    p->hujia = fHujia;
    p->pojia = fPojia;
    p->kangxing = fKangxing;
    p->pofa = fPofa;
    p->tiebi = fTiebi;
    p->chuantou = fChuantou;
}

LD_API void AddPathList(int id, float fx0, float fz0, float fx1, float fz1, float fx2, float fz2,
    float fx3, float fz3, float fx4, float fz4)
{
    PathDesc p = { id, { fx0, fx1, fx2, fx3, fx4 }, { fz0, fz1, fz2, fz3, fz4 } };
    for (int i = 0; i < g_paths.count; i++)
        if (g_paths.items[i].id == id) { g_paths.items[i] = p; return; }
    VEC_PUSH(g_paths, p);
}

LD_API void AddMiliRestraint(int id, float fRestraint0, float fRestraint1, float fRestraint2)
{
    RestraintDesc r = { id, { fRestraint0, fRestraint1, fRestraint2 } };
    for (int i = 0; i < g_restraints.count; i++)
        if (g_restraints.items[i].id == id) { g_restraints.items[i] = r; return; }
    VEC_PUSH(g_restraints, r);
}

LD_API void AddSpecialAttack(int id, float fForce)
{
    SpecialAttackDesc s = { id, fForce };
    for (int i = 0; i < g_specialAttacks.count; i++)
        if (g_specialAttacks.items[i].id == id) { g_specialAttacks.items[i] = s; return; }
    VEC_PUSH(g_specialAttacks, s);
}

LD_API void AddZhanfa(int id, int nPath, float fMoveSpeed)
{
    ZhanfaDesc z = { id, nPath, fMoveSpeed };
    for (int i = 0; i < g_zhanfa.count; i++)
        if (g_zhanfa.items[i].id == id) { g_zhanfa.items[i] = z; return; }
    VEC_PUSH(g_zhanfa, z);
}

LD_API void AddWeather(int id, float fCure, float fPhysics, float fHand2Hand, float fTuji, float fYingji,
    float fQiangji, float fSheji, float fGuanshe, float fMagic, float fSkill, float fDot, float fFire,
    float fLighting, float fIce, float fPoision, float fDantiao, float fSpeed, float fForce,
    float fIntelligent, float fTroops)
{
    WeatherDesc w = { id, { fCure, fPhysics, fHand2Hand, fTuji, fYingji, fQiangji, fSheji, fGuanshe,
        fMagic, fSkill, fDot, fFire, fLighting, fIce, fPoision, fDantiao, fSpeed, fForce, fIntelligent,
        fTroops } };
    for (int i = 0; i < g_weathers.count; i++)
        if (g_weathers.items[i].id == id) { g_weathers.items[i] = w; return; }
    VEC_PUSH(g_weathers, w);
}

LD_API void AddTechRestraint(int eSide, float fQiangToQi, float fQiToGong, float fGongToQiang)
{
    if (eSide < 0 || eSide >= SIDE_COUNT) return;
    g_techRestraint[eSide][0] = fQiangToQi > 0.0f ? fQiangToQi : 1.0f;
    g_techRestraint[eSide][1] = fQiToGong > 0.0f ? fQiToGong : 1.0f;
    g_techRestraint[eSide][2] = fGongToQiang > 0.0f ? fGongToQiang : 1.0f;
}

LD_API void AddCSVEquipGelom(int csvid, int side, int militype, float wuli, float zhili, float bingli,
    float attackRange, float speed, int skillID, int ability, int lifeRound, int inheritBuff,
    int inheritWu, int inheritZhi, int inheritBing, int passive1, int passive2, int passive3)
{
    GolemDesc g = { csvid, side, militype, wuli, zhili, bingli, attackRange, speed, skillID, ability,
        lifeRound, inheritBuff, inheritWu, inheritZhi, inheritBing, { passive1, passive2, passive3 } };
    VEC_PUSH(g_golems, g);
}

LD_API void AddCSVEquipTrigger(int csvid, int type, int findType, int findSide, int maxTarget, float range,
    int miliFilter, float posx, float posy, float param1, float param2, float param3)
{
    EquipTriggerDesc t = { csvid, type, findType, findSide, maxTarget, range, miliFilter, posx, posy,
        param1, param2, param3 };
    VEC_PUSH(g_csvTriggers, t);
}

LD_API void AddCSVEquipEffect(int csvid, int type, int lifeRound, float effect, int findType, int findSide,
    int maxTarget, float range, int miliFilter, float posx, float posy, float param1, float param2,
    int gelomCSVID, int attachToCreature)
{
    EquipEffectDesc e = { csvid, type, lifeRound, effect, findType, findSide, maxTarget, range,
        miliFilter, posx, posy, param1, param2, gelomCSVID, attachToCreature };
    VEC_PUSH(g_csvEffects, e);
}

LD_API void CSVEquipClear(void)
{
    VEC_CLEAR(g_golems);
    VEC_CLEAR(g_csvTriggers);
    VEC_CLEAR(g_csvEffects);
}

LD_API void AddSkillTargetFilter(int id, int idx, int type, int has_self, int in_condition, int condition)
{
    TargetFilter f = { id, idx, type, has_self, in_condition, condition };
    VEC_PUSH(g_targetFilters, f);
}

LD_API void AddSkillTargetSort(int id, int idx, int type)
{
    TargetSort s = { id, idx, type };
    VEC_PUSH(g_targetSorts, s);
}

LD_API void ClearSkillTarget(void)
{
    VEC_CLEAR(g_targetFilters);
    VEC_CLEAR(g_targetSorts);
}

LD_API void InitMaxJianghun(int maxJianghun)
{
    g_maxJianghun = maxJianghun > 0 ? maxJianghun : 100;
}

LD_API void AddCSVJianghunAccumulate(int id, int type, int normalized_value, int hun)
{
    JianghunRule r = { id, type, normalized_value, hun };
    for (int i = 0; i < g_jianghunRules.count; i++)
        if (g_jianghunRules.items[i].id == id) { g_jianghunRules.items[i] = r; return; }
    VEC_PUSH(g_jianghunRules, r);
}

LD_API float GetJianghunPercent(int side)
{
    if (side < 0 || side >= SIDE_COUNT) return 0.0f;
    return g_jianghun[side] / (float)g_maxJianghun;
}

/* ------------------------------------------------------------------------------------------ */
/* exports: warriors and settings                                                               */

LD_API void NewClearWarriorDesc(void)
{
    VEC_CLEAR(g_warriors);
    g_started = 0;
}

LD_API int GetFreeGlobalID(int side)
{
    if (side < 0 || side >= SIDE_COUNT) side = SIDE_NEUTRAL;
    int count = 0;
    for (int i = 0; i < g_warriors.count; i++)
        if (g_warriors.items[i].side == side) count++;
    return gid_base(side) + count + 1;
}

LD_API int AddWarriorDesc(int iSideType, float fForce, float fIntelligence, float fTroops, float fMorale,
    int nSkillID, int nMiliType, int nZhanfa, float fStartPosX, float fStartPosY, int nNation, int csvid,
    int nLevel, int nSkillPriority, int nGender, int nAbility, float fAttackRange, float fSpeed,
    int bCreated, int nEquipID, int nJianghunType)
{
    if (iSideType < 0 || iSideType >= SIDE_COUNT) iSideType = SIDE_NEUTRAL;
    Warrior w;
    memset(&w, 0, sizeof(w));
    w.gid = GetFreeGlobalID(iSideType);
    w.side = iSideType;
    w.index = w.gid - gid_base(iSideType) - 1;
    w.active = bCreated ? 0 : 1;
    w.alive = 1;
    w.created = bCreated;
    w.baseForce = w.force = fForce;
    w.baseIntel = w.intel = fIntelligence;
    w.hp = w.maxHp = fTroops > 0.0f ? fTroops : 1.0f;
    w.forceMul = w.intelMul = 1.0f;
    w.skillId = nSkillID;
    w.miliType = nMiliType;
    w.zhanfa = nZhanfa;
    w.x = fStartPosX;
    w.y = fStartPosY;
    w.dirx = iSideType == SIDE_BLUE ? -1.0f : 1.0f;
    w.nation = nNation;
    w.csvid = csvid;
    w.level = nLevel;
    w.skillPriority = nSkillPriority;
    w.gender = nGender;
    w.ability = nAbility;
    w.attackRange = fAttackRange;
    w.speed = fSpeed > 0.0f ? fSpeed : (nMiliType == MT_QI ? 4.0f : (nMiliType <= MT_QI ? 2.5f : 0.0f));
    w.equipId = nEquipID;
    w.jianghunType = nJianghunType;
    w.targetDir = -1;
    w.lastTarget = -1;
    w.state = VS_BORN;
    if (fMorale > g_morale[iSideType]) g_morale[iSideType] = fMorale > MAX_MORALE ? MAX_MORALE : fMorale;
    VEC_PUSH(g_warriors, w);
    return w.gid;
}

LD_API void AddWarriorPassives(int nIndex, int nID, int isJianghunPassive)
{
    Warrior *w = find_warrior(nIndex);
    if (!w) return;
    if (isJianghunPassive) {
        if (w->jhPassiveCount < MAX_PASSIVES) w->jhPassives[w->jhPassiveCount++] = nID;
    } else {
        if (w->passiveCount < MAX_PASSIVES) w->passives[w->passiveCount++] = nID;
    }
}

LD_API void CreateNewTroop(int nGlobalID)
{
    Warrior *w = find_warrior(nGlobalID);
    if (w && !w->active) {
        w->active = 1;
        w->alive = 1;
        w->state = VS_BORN;
    }
}

LD_API void SetPlayerManual(int eSide, int nManual)
{
    if (eSide >= 0 && eSide < SIDE_COUNT) g_manual[eSide] = nManual;
}

LD_API void SetTroopDesc(int side, int nlevel, int nZhanli)
{
    if (side < 0 || side >= SIDE_COUNT) return;
    g_troopLevel[side] = nlevel;
    g_troopZhanli[side] = nZhanli;
}

LD_API void SetZhanliLevel(int side, int level)
{
    if (side >= 0 && side < SIDE_COUNT) g_zhanliLevel[side] = level;
}

LD_API void SetOpenLog(int open)
{
    g_openLog = open;
}

LD_API void SetFramesPerSecond(int nFrames)
{
    if (nFrames > 0) g_framesPerSecond = nFrames;
}

LD_API int GetFramesPerSecond(void)
{
    return g_framesPerSecond;
}

LD_API void SetOpenedWarriorCount(int nRedCount, int nBlueCount)
{
    g_openedCount[0] = nRedCount;
    g_openedCount[1] = nBlueCount;
}

LD_API void SetDrumHits(int nSide, int nHits)
{
    if (nSide >= 0 && nSide < SIDE_COUNT) g_drumHits[nSide] = nHits;
}

LD_API int GetDrumHits(int nSide)
{
    return (nSide >= 0 && nSide < SIDE_COUNT) ? g_drumHits[nSide] : 0;
}

LD_API void SetNeutralBelong(int eSide)
{
    g_neutralBelong = (eSide == SIDE_RED || eSide == SIDE_BLUE) ? eSide : -1;
}

LD_API void SetLimitRound(int nRound)
{
    g_limitRound = nRound;
}

LD_API void SetRunMode(int nMode)
{
    g_runMode = nMode;
}

LD_API void SetTargetPos(int nGlobalID, int dir)
{
    Warrior *w = find_warrior(nGlobalID);
    if (!w) return;
    w->targetDir = dir;
    if (dir >= 0) {
        for (int i = 0; i < g_paths.count; i++) {
            if (g_paths.items[i].id == dir) {
                /* the warrior heads for the last point of that path */
                w->dirx = g_paths.items[i].x[4] - w->x;
                w->diry = g_paths.items[i].z[4] - w->y;
                float d = sqrtf(w->dirx * w->dirx + w->diry * w->diry);
                if (d > 0.0001f) { w->dirx /= d; w->diry /= d; }
            }
        }
    }
}

LD_API void SetBattleArea(float backX, float backY, float frontX, float frontY)
{
    g_areaBack[0] = backX;
    g_areaBack[1] = backY;
    g_areaFront[0] = frontX;
    g_areaFront[1] = frontY;
    g_hasArea = 1;
}

LD_API void AddSkillCastInfo(int nSide, int nFrame, int nCasterID)
{
    SkillCast c = { nSide, nFrame, nCasterID };
    VEC_PUSH(g_skillCasts, c);
}

LD_API void ClearSkillCastInfo(void)
{
    VEC_CLEAR(g_skillCasts);
}

LD_API int GetSkillCastCount(int nSide)
{
    int n = 0;
    for (int i = 0; i < g_skillCasts.count; i++)
        if (g_skillCasts.items[i].side == nSide) n++;
    return n;
}

LD_API void GetSkillCastItem(int nSide, int nIndex, int *pnFrame, int *pnCasterID)
{
    int n = 0;
    for (int i = 0; i < g_skillCasts.count; i++) {
        if (g_skillCasts.items[i].side != nSide) continue;
        if (n++ == nIndex) {
            if (pnFrame) *pnFrame = g_skillCasts.items[i].frame;
            if (pnCasterID) *pnCasterID = g_skillCasts.items[i].caster;
            return;
        }
    }
    if (pnFrame) *pnFrame = -1;
    if (pnCasterID) *pnCasterID = -1;
}

/* ------------------------------------------------------------------------------------------ */
/* exports: equipment                                                                           */

LD_API int CreateEquipment(int lifeRound, float posx, float posy)
{
    Equipment q = new_equipment(lifeRound, posx < 0.0f ? SIDE_RED : SIDE_BLUE, posx, posy);
    VEC_PUSH(g_equipments, q);
    return q.gid;
}

static Equipment *find_equipment(int gid)
{
    for (int i = 0; i < g_equipments.count; i++)
        if (g_equipments.items[i].gid == gid) return &g_equipments.items[i];
    return NULL;
}

LD_API void AddEquipmentEffectAPI(int id, int type, int lifeRound, float effect, int attachToCreature,
    int creatureGID, int findType, int findSide, int maxTarget, float range, int miliFilter, float posx,
    float posy, float param1, float param2, float param3, float param4, float param5, float param6,
    float param7, float param8, float param9, float param10)
{
    Equipment *q = find_equipment(id);
    if (!q) return;
    EquipEffect e = { id, type, lifeRound, effect, attachToCreature, creatureGID, findType, findSide,
        maxTarget, range, miliFilter, posx, posy,
        { param1, param2, param3, param4, param5, param6, param7, param8, param9, param10 } };
    if (findSide == SIDE_RED || findSide == SIDE_BLUE) q->side = 1 - findSide;
    VEC_PUSH(g_equipEffects, e);
}

LD_API void AddEquipmentTriggerAPI(int id, int type, int findType, int findSide, int maxTarget, float range,
    int miliFilter, float posx, float posy, float param1, float param2, float param3)
{
    Equipment *q = find_equipment(id);
    if (!q) return;
    EquipEffect e = { id, type, 0, 0.0f, 0, -1, findType, findSide, maxTarget, range, miliFilter, posx, posy,
        { param1, param2, param3, 0, 0, 0, 0, 0, 0, 0 } };
    if (findSide == SIDE_RED || findSide == SIDE_BLUE) q->side = 1 - findSide;
    VEC_PUSH(g_equipTriggers, e);
}

LD_API void RemoveEquipment(int nEquipID)
{
    Equipment *q = find_equipment(nEquipID);
    if (q) q->alive = 0;
}

LD_API void ClearEquipments(void)
{
    VEC_CLEAR(g_equipments);
    VEC_CLEAR(g_equipEffects);
    VEC_CLEAR(g_equipTriggers);
    g_nextEquipGid = GID_BASE_EQUIP;
}

/* ------------------------------------------------------------------------------------------ */
/* exports: the fight                                                                           */

LD_API void BattleClear(void)
{
    VEC_CLEAR(g_warriors);
    VEC_CLEAR(g_actions);
    VEC_CLEAR(g_actionTargets);
    VEC_CLEAR(g_verifyEntries);
    VEC_CLEAR(g_verifyFrames);
    ClearEquipments();
    for (int s = 0; s < SIDE_COUNT; s++) {
        g_morale[s] = 0.0f;
        g_drumHits[s] = 0;
        g_jianghun[s] = 0.0f;
        g_troopLevel[s] = 0;
        g_troopZhanli[s] = 0;
        g_zhanliLevel[s] = 0;
        g_techRestraint[s][0] = g_techRestraint[s][1] = g_techRestraint[s][2] = 1.0f;
    }
    g_openedCount[0] = g_openedCount[1] = -1;
    g_neutralBelong = -1;
    g_hasArea = 0;
    g_round = 0;
    g_started = 0;
    g_finished = 0;
    g_redWin = 0;
    g_weatherId = 0;
    g_pkPending = -1;
    g_pkTarget = -1;
    g_pkDone = 0;
}

LD_API void Fight(int nRandSeed, int bPKOpen)
{
    g_rand = nRandSeed ? (unsigned int)nRandSeed : 1u;
    g_pkOpen = bPKOpen;
    g_pkDone = 0;
    g_pkPending = -1;
    g_round = 0;
    g_finished = 0;
    g_redWin = 0;
    g_started = 1;
    VEC_CLEAR(g_actions);
    VEC_CLEAR(g_actionTargets);
    VEC_CLEAR(g_verifyEntries);
    VEC_CLEAR(g_verifyFrames);
    if (!(g_runMode & RM_REPLAY)) VEC_CLEAR(g_skillCasts);
    for (int s = 0; s < 2; s++) {
        /* warriors past the opened count of a side stay out of the fight */
        if (g_openedCount[s] < 0) continue;
        int n = 0;
        for (int i = 0; i < g_warriors.count; i++) {
            Warrior *w = &g_warriors.items[i];
            if (w->side != s || w->created) continue;
            if (n++ >= g_openedCount[s]) w->active = 0;
        }
    }
    for (int s = 0; s < SIDE_COUNT; s++) {
        g_morale[s] += (float)g_drumHits[s];
        if (g_morale[s] > MAX_MORALE) g_morale[s] = MAX_MORALE;
    }
    for (int i = 0; i < g_warriors.count; i++) refresh_attributes(&g_warriors.items[i]);
    record_verify_frame();
}

LD_API void GoNextRound(int nSkillCaster)
{
    VEC_CLEAR(g_actions);
    VEC_CLEAR(g_actionTargets);
    if (!g_started || g_finished) return;
    g_round++;

    const DamageParams *dp = damage_params();
    float increase = (dp && dp->moralIncrease > 0.0f) ? dp->moralIncrease : 0.25f;
    for (int s = 0; s < SIDE_COUNT; s++) {
        g_morale[s] += increase;
        if (g_morale[s] > MAX_MORALE) g_morale[s] = MAX_MORALE;
    }
    for (int i = 0; i < g_warriors.count; i++) {
        Warrior *w = &g_warriors.items[i];
        refresh_attributes(w);
        if (w->alive && w->state == VS_SKILL) w->state = VS_NONE;
    }

    run_duel();

    /* skills first: red casts what the player asked for (or what the record says in a replay,
       or by itself in auto mode); blue always casts by itself */
    int redAuto = (g_runMode & RM_AUTO) || g_manual[SIDE_RED];
    for (int side = SIDE_RED; side <= SIDE_BLUE; side++) {
        Warrior *caster = NULL;
        int replay = 0;
        if (side == SIDE_RED && (g_runMode & RM_REPLAY)) {
            replay = 1;
            for (int i = 0; i < g_skillCasts.count; i++) {
                SkillCast *c = &g_skillCasts.items[i];
                if (c->side == SIDE_RED && c->frame == g_round) {
                    Warrior *w = find_warrior(c->caster);
                    if (w && can_cast(w, side)) caster = w;
                }
            }
        } else if (side == SIDE_RED && !redAuto) {
            Warrior *w = nSkillCaster >= 0 ? find_warrior(nSkillCaster) : NULL;
            if (w && w->side == SIDE_RED && can_cast(w, side)) caster = w;
        } else {
            caster = auto_caster(side);
        }
        if (caster) cast_skill(caster, side, !replay);
    }

    run_equipments();

    /* then every living warrior moves or strikes, red and blue in turn by index */
    int maxIndex = 0;
    for (int i = 0; i < g_warriors.count; i++)
        if (g_warriors.items[i].index > maxIndex) maxIndex = g_warriors.items[i].index;
    for (int idx = 0; idx <= maxIndex; idx++) {
        for (int side = 0; side < SIDE_COUNT; side++) {
            for (int i = 0; i < g_warriors.count; i++) {
                Warrior *w = &g_warriors.items[i];
                if (w->side != side || w->index != idx || !fights(w)) continue;
                if (w->state == VS_SKILL) continue;
                step_warrior(w);
            }
        }
    }

    check_finished();
    record_verify_frame();
}

LD_API int GetCurResolvedRound(void)
{
    return g_round;
}

LD_API int GetBattleFinished(void)
{
    return g_finished ? 1 : 0;
}

LD_API int GetRedSideWin(void)
{
    return g_finished && g_redWin ? 1 : 0;
}

LD_API void GetBattleStars(int *pStars, int *pnTroopScore, int *pnMiliScore)
{
    /* a win scores 0 to 2 for the troops the red side kept (a third, two thirds) and 0 to 2 for
       the warriors it kept (half, all); the stars are one for the win plus both scores */
    float maxHp;
    int alive, total;
    float hp = side_hp(SIDE_RED, &maxHp, &alive, &total);
    float share = maxHp > 0.0f ? hp / maxHp : 0.0f;
    int troopScore = share >= 2.0f / 3.0f ? 2 : (share >= 1.0f / 3.0f ? 1 : 0);
    int miliScore = total > 0 && alive == total ? 2 : (total > 0 && alive * 2 >= total ? 1 : 0);
    int win = g_finished && g_redWin;
    if (pStars) *pStars = win ? 1 + troopScore + miliScore : 0;
    if (pnTroopScore) *pnTroopScore = win ? troopScore : 0;
    if (pnMiliScore) *pnMiliScore = win ? miliScore : 0;
}

/* ------------------------------------------------------------------------------------------ */
/* exports: queries                                                                             */

LD_API void GetSkillTime(int nSkillID, int nSkillIndex, float fCasterIntelligence, int *nBaseRound, int *nAddRound)
{
    const SkillPart *p = skill_part(nSkillID, nSkillIndex);
    int base = 0, add = 0;
    if (p) skill_time(p, fCasterIntelligence, &base, &add);
    if (nBaseRound) *nBaseRound = base;
    if (nAddRound) *nAddRound = add;
}

LD_API void GetSkillDamage(int nSkillID, int nSkillIndex, float fCasterIntelligence, float *fDamage)
{
    const SkillPart *p = skill_part(nSkillID, nSkillIndex);
    if (fDamage) *fDamage = p ? skill_damage_value(p, fCasterIntelligence) : 0.0f;
}

LD_API void GetSkillCure(int nSkillID, int nSkillIndex, float fCasterIntelligence, float *fCure)
{
    const SkillPart *p = skill_part(nSkillID, nSkillIndex);
    if (fCure) *fCure = p ? skill_cure_value(p, fCasterIntelligence) : 0.0f;
}

LD_API int GetWarriorState(int index, int *bDead, int *nFlag1, int *nFlag2)
{
    Warrior *w = find_warrior(index);
    int m1 = 0, m2 = 0;
    if (!w) {
        if (bDead) *bDead = 0;
        if (nFlag1) *nFlag1 = 0;
        if (nFlag2) *nFlag2 = 0;
        return 0;
    }
    for (int i = 0; i < w->passiveCount; i++) {
        PassiveDesc *p = find_passive(w->passives[i]);
        if (!p || p->type < 0) continue;
        if (p->type < 32) m1 |= 1 << p->type;
        else if (p->type < 64) m2 |= 1 << (p->type - 32);
    }
    if (bDead) *bDead = w->alive ? 0 : 1;
    if (nFlag1) *nFlag1 = w->alive ? m1 : 0;
    if (nFlag2) *nFlag2 = w->alive ? m2 : 0;
    return 1;
}

LD_API int GetVerifyFrameCount(void)
{
    return g_verifyFrames.count;
}

LD_API int GetVerifyFrameDataCount(int frame)
{
    if (frame < 0 || frame >= g_verifyFrames.count) return 0;
    return g_verifyFrames.items[frame].count;
}

LD_API void GetVerifyData(int frame, int index, int *globalId, int *stateId, float *HP, float *Wu, float *Zhi,
    float *posx, float *posy, float *morale)
{
    if (frame < 0 || frame >= g_verifyFrames.count) return;
    VerifyFrame *f = &g_verifyFrames.items[frame];
    if (index < 0 || index >= f->count) return;
    VerifyEntry *e = &g_verifyEntries.items[f->first + index];
    if (globalId) *globalId = e->gid;
    if (stateId) *stateId = e->state;
    if (HP) *HP = e->hp;
    if (Wu) *Wu = e->force;
    if (Zhi) *Zhi = e->intel;
    if (posx) *posx = e->x;
    if (posy) *posy = e->y;
    if (morale) *morale = e->morale;
}

LD_API const char *GetStringByName(int index)
{
    if (index < 0 || index >= (int)(sizeof(g_strings) / sizeof(g_strings[0]))) return "";
    return g_strings[index];
}

LD_API void GetRedSideSkillTagets(int nIndex, int nSkillIndex, int *pSide, int *idMask, int *centerWarriorID,
    int *nPositiveOrNagtive)
{
    int side = 0, mask = 0, center = -1, positive = 0;
    Warrior *w = find_warrior(nIndex);
    const SkillPart *p = w ? skill_part(w->skillId, nSkillIndex) : NULL;
    if (w && p && fights(w)) {
        int targets[MAX_SKILL_TARGETS];
        int n = select_skill_targets(w, w->skillId, nSkillIndex, p, targets);
        positive = part_positive(p);
        if (n > 0) {
            side = side_of_gid(targets[0]);
            center = targets[0];
            for (int i = 0; i < n; i++) {
                int bit = targets[i] - gid_base(side_of_gid(targets[i]));
                if (side_of_gid(targets[i]) == side && bit >= 0 && bit < 31) mask |= 1 << bit;
            }
        }
    }
    if (pSide) *pSide = side;
    if (idMask) *idMask = mask;
    if (centerWarriorID) *centerWarriorID = center;
    if (nPositiveOrNagtive) *nPositiveOrNagtive = positive;
}

LD_API int GetWarriorCount(int nSide)
{
    int n = 0;
    for (int i = 0; i < g_warriors.count; i++)
        if (g_warriors.items[i].side == nSide) n++;
    return n;
}

LD_API int GetActionCount(void)
{
    return g_actions.count;
}

LD_API void GetActionBaseInfo(int nIndex, int *pnWarriorID, int *pnActionType, int *pnActionValue)
{
    if (nIndex < 0 || nIndex >= g_actions.count) return;
    Action *a = &g_actions.items[nIndex];
    if (pnWarriorID) *pnWarriorID = a->warriorId;
    if (pnActionType) *pnActionType = a->type;
    if (pnActionValue) *pnActionValue = a->value;
}

LD_API void GetActionPosInfo(int nIndex, float *pfX, float *pfY)
{
    if (nIndex < 0 || nIndex >= g_actions.count) return;
    if (pfX) *pfX = g_actions.items[nIndex].x;
    if (pfY) *pfY = g_actions.items[nIndex].y;
}

LD_API int GetActionTargetsCount(int nIndex)
{
    if (nIndex < 0 || nIndex >= g_actions.count) return 0;
    return g_actions.items[nIndex].targetCount;
}

LD_API void GetActionTarget(int nActionIndex, int nTargetIndex, int *pnSkillIndex, int *pnParam1, int *pnTargetID,
    float *pfDetailValue)
{
    if (nActionIndex < 0 || nActionIndex >= g_actions.count) return;
    Action *a = &g_actions.items[nActionIndex];
    if (nTargetIndex < 0 || nTargetIndex >= a->targetCount) return;
    ActionTarget *t = &g_actionTargets.items[a->firstTarget + nTargetIndex];
    if (pnSkillIndex) *pnSkillIndex = t->skillIndex;
    if (pnParam1) *pnParam1 = t->param1;
    if (pnTargetID) *pnTargetID = t->targetId;
    if (pfDetailValue) *pfDetailValue = t->detail;
}

LD_API float GetHP(int nIndex)
{
    Warrior *w = find_warrior(nIndex);
    return w ? w->hp : 0.0f;
}

LD_API float GetMorale(int nSide)
{
    return (nSide >= 0 && nSide < SIDE_COUNT) ? g_morale[nSide] : 0.0f;
}

LD_API float GetForce(int nIndex)
{
    Warrior *w = find_warrior(nIndex);
    return w ? w->force : 0.0f;
}

LD_API float GetBasicForce(int nIndex)
{
    Warrior *w = find_warrior(nIndex);
    return w ? w->baseForce : 0.0f;
}

LD_API float GetForceImpact(int nIndex)
{
    Warrior *w = find_warrior(nIndex);
    return w ? w->force - w->baseForce : 0.0f;
}

LD_API float GetIntelligence(int nIndex)
{
    Warrior *w = find_warrior(nIndex);
    return w ? w->intel : 0.0f;
}

LD_API float GetBasicIntelligence(int nIndex)
{
    Warrior *w = find_warrior(nIndex);
    return w ? w->baseIntel : 0.0f;
}

LD_API float GetIntelligenceImpact(int nIndex)
{
    Warrior *w = find_warrior(nIndex);
    return w ? w->intel - w->baseIntel : 0.0f;
}

LD_API float GetWarriorDirectX(int nGlobalID)
{
    Warrior *w = find_warrior(nGlobalID);
    return w ? w->dirx : 0.0f;
}

LD_API float GetWarriorDirectY(int nGlobalID)
{
    Warrior *w = find_warrior(nGlobalID);
    return w ? w->diry : 0.0f;
}

LD_API int GetWeatherID(void)
{
    return g_weatherId;
}

LD_API int GetSideAPI(int nGlobalID)
{
    Warrior *w = find_warrior(nGlobalID);
    return w ? w->side : side_of_gid(nGlobalID);
}

LD_API int GetMilitypeAPI(int nGlobalID)
{
    Warrior *w = find_warrior(nGlobalID);
    return w ? w->miliType : 0;
}

/* ------------------------------------------------------------------------------------------ */
/* nation war (CC_*)                                                                            */

/* CCMiliType: three troop kinds, their siege engines (troop kind + 3), the wall */
enum { CC_QIANG = 0, CC_GONG = 1, CC_QI = 2, CC_YUNTI = 3, CC_TOUSHI = 4, CC_CHONGCHE = 5, CC_WALL = 6 };
/* CCTroopStateType */
enum { CC_ACT_IDLE = 0, CC_ACT_MOVE, CC_ACT_ATTACK, CC_ACT_DEAD, CC_ACT_CLIMB_UP, CC_ACT_CLIMB_DOWN,
       CC_ACT_BORN, CC_ACT_ENERGY_ATTACK, CC_ACT_FINISH };

#define CC_MAX_ROUNDS 400
#define CC_FURY_INDEX 100

typedef struct {
    int side, index, playerId, miliType, maxBingli, bingli, alive, onWall, climbed, state, target;
    float x, y;
    int creDmg, cfDmg, master;
} CCTroop;

typedef struct { int state, side, index, p[8]; } CCEvent;

static VEC(CCTroop) g_ccTroops;
static VEC(CCTroop) g_ccReserve;      /* side 2: defenders waiting to come in */
static VEC(CCEvent) g_ccEvents;
static int g_ccEventRead = 0;
static int g_ccQixieEnhance[3];
static float g_ccBound[4];
static float g_ccWall[2];
static int g_ccWallInner = 0, g_ccWallWidth = 0, g_ccHasWall = 0;
static int g_ccEngStep[3] = { 100, 100, 100 };
static int g_ccEng[3];
static int g_ccEnergyRate[3] = { 100, 100, 100 };
static int g_ccQixieDmgRate[3] = { 100, 100, 100 };
static int g_ccDmg2Zhangong = 100;
static int g_ccRound = 0;
static int g_ccResult = BR_INVALID;
static int g_ccLoss[2];
static int g_ccCfLoss = 0;
static unsigned int g_ccRand = 7;

static int cc_rand(int n)
{
    g_ccRand = g_ccRand * 1103515245u + 12345u;
    return n > 0 ? (int)((g_ccRand >> 8) % (unsigned int)n) : 0;
}

static void cc_event(int state, int side, int index, int p1, int p2, int p3, int p4, int p5, int p6, int p7, int p8)
{
    CCEvent e = { state, side, index, { p1, p2, p3, p4, p5, p6, p7, p8 } };
    VEC_PUSH(g_ccEvents, e);
}

static int cc_is_machine(int t) { return t >= CC_YUNTI && t <= CC_CHONGCHE; }

static int cc_side_count(int side)
{
    int n = 0;
    for (int i = 0; i < g_ccTroops.count; i++) if (g_ccTroops.items[i].side == side) n++;
    return n;
}

static int cc_fights(const CCTroop *t)
{
    return t->alive && t->miliType != CC_WALL && !cc_is_machine(t->miliType);
}

LD_API void CC_Reset(void)
{
    VEC_CLEAR(g_ccTroops);
    VEC_CLEAR(g_ccReserve);
    VEC_CLEAR(g_ccEvents);
    g_ccEventRead = 0;
    g_ccQixieEnhance[0] = g_ccQixieEnhance[1] = g_ccQixieEnhance[2] = 0;
    g_ccHasWall = 0;
    g_ccWallInner = g_ccWallWidth = 0;
    g_ccEng[0] = g_ccEng[1] = g_ccEng[2] = 0;
    g_ccRound = 0;
    g_ccResult = BR_INVALID;
    g_ccLoss[0] = g_ccLoss[1] = 0;
    g_ccCfLoss = 0;
    g_ccRand = 7;
}

LD_API void CC_SetQixieEnhance(int yunti, int toushi, int chongche)
{
    g_ccQixieEnhance[0] = yunti;
    g_ccQixieEnhance[1] = toushi;
    g_ccQixieEnhance[2] = chongche;
}

LD_API void CC_SetBound(float leftPoxX, float leftPoxY, float rightPosX, float rightPosY)
{
    g_ccBound[0] = leftPoxX;
    g_ccBound[1] = leftPoxY;
    g_ccBound[2] = rightPosX;
    g_ccBound[3] = rightPosY;
}

LD_API void CC_SetWallInfo(float wallPosX, float wallPosY, int innerWidth, int wallWidth)
{
    g_ccWall[0] = wallPosX;
    g_ccWall[1] = wallPosY;
    g_ccWallInner = innerWidth;
    g_ccWallWidth = wallWidth;
    g_ccHasWall = 1;
}

LD_API int CC_IsInitPosOnWall(float posX, float posY)
{
    (void)posY;
    if (!g_ccHasWall) return 0;
    /* the wall runs along x = wallPosX, wallWidth wide toward the defenders */
    float from = g_ccWall[0];
    float to = g_ccWall[0] + (float)(g_ccWallWidth > 0 ? g_ccWallWidth : 1);
    return posX >= fminf(from, to) && posX <= fmaxf(from, to);
}

LD_API int CC_AddTroop(int side, int playerId, int miliType, int maxBingli, int bingli, int posX, int posY)
{
    CCTroop t;
    memset(&t, 0, sizeof(t));
    t.side = side;
    t.playerId = playerId;
    t.miliType = miliType;
    t.maxBingli = maxBingli;
    t.bingli = bingli;
    t.alive = 1;
    t.x = (float)posX;
    t.y = (float)posY;
    t.target = -1;
    t.master = -1;
    if (side == 2) {
        VEC_PUSH(g_ccReserve, t);
        return 1;
    }
    if (side < 0 || side > 1) return 0;
    t.index = cc_side_count(side);
    t.onWall = CC_IsInitPosOnWall(t.x, t.y);
    if (cc_is_machine(miliType) && t.index > 0) {
        /* a siege engine serves the troop added just before it */
        t.master = t.index - 1;
        CCTroop *m = &g_ccTroops.items[g_ccTroops.count - 1];
        t.bingli = m->bingli;
        t.maxBingli = m->maxBingli;
    }
    if (t.maxBingli <= 0) t.maxBingli = t.bingli > 0 ? t.bingli : 1;
    VEC_PUSH(g_ccTroops, t);
    return 1;
}

LD_API void CC_GetMasterPosByPet(int petPosX, int petPosY, int petMiliType, int *masterPosX, int *masterPosY)
{
    /* the engine stands a little behind its troop, away from the wall */
    int back = petMiliType == CC_GONG ? 6 : 4;
    if (masterPosX) *masterPosX = petPosX - back;
    if (masterPosY) *masterPosY = petPosY;
}

static CCTroop *cc_troop(int side, int index)
{
    for (int i = 0; i < g_ccTroops.count; i++)
        if (g_ccTroops.items[i].side == side && g_ccTroops.items[i].index == index) return &g_ccTroops.items[i];
    return NULL;
}

static CCTroop *cc_wall(void)
{
    for (int i = 0; i < g_ccTroops.count; i++)
        if (g_ccTroops.items[i].miliType == CC_WALL && g_ccTroops.items[i].alive) return &g_ccTroops.items[i];
    return NULL;
}

static int cc_alive(int side);

static CCTroop *cc_nearest_enemy(const CCTroop *t)
{
    CCTroop *best = NULL;
    float bestD = 0.0f;
    for (int i = 0; i < g_ccTroops.count; i++) {
        CCTroop *o = &g_ccTroops.items[i];
        if (o->side == t->side || !o->alive || cc_is_machine(o->miliType)) continue;
        /* the wall is fought only once no defender stands before it */
        if (o->miliType == CC_WALL && cc_alive(o->side) > 0) continue;
        float d = dist2(t->x, t->y, o->x, o->y);
        if (!best || d < bestD) { best = o; bestD = d; }
    }
    return best;
}

static void cc_kill(CCTroop *t)
{
    t->alive = 0;
    t->bingli = 0;
    cc_event(CC_ACT_DEAD, t->side, t->index, 0, 0, 0, 0, 0, 0, 0, 0);
    /* its engine falls with it */
    for (int i = 0; i < g_ccTroops.count; i++) {
        CCTroop *o = &g_ccTroops.items[i];
        if (o->side == t->side && o->master == t->index && o->alive) {
            o->alive = 0;
            cc_event(CC_ACT_DEAD, o->side, o->index, 0, 0, 0, 0, 0, 0, 0, 0);
        }
    }
    /* a defender that falls is replaced by the next reinforcement, if any */
    if (t->side == 1 && t->miliType != CC_WALL && g_ccReserve.count > 0) {
        CCTroop r = g_ccReserve.items[0];
        memmove(g_ccReserve.items, g_ccReserve.items + 1, sizeof(CCTroop) * (size_t)(g_ccReserve.count - 1));
        g_ccReserve.count--;
        r.side = 1;
        r.index = cc_side_count(1);
        r.x = t->x;
        r.y = t->y;
        r.alive = 1;
        if (r.maxBingli <= 0) r.maxBingli = r.bingli > 0 ? r.bingli : 1;
        VEC_PUSH(g_ccTroops, r);
        cc_event(CC_ACT_BORN, 1, r.index, r.bingli, r.maxBingli, (int)r.x, (int)r.y, r.playerId, r.miliType, 1, 0);
    }
}

static int cc_damage(const CCTroop *a, const CCTroop *d)
{
    int rateIdx = a->miliType == CC_QIANG ? 0 : (a->miliType == CC_GONG ? 1 : 2);
    float dmg = (float)a->bingli * 0.04f * (float)g_ccEnergyRate[rateIdx] / 100.0f;
    if (cc_is_machine(a->miliType)) {
        int q = a->miliType - CC_YUNTI;
        dmg = (float)a->maxBingli * 0.03f * (float)g_ccQixieDmgRate[q] / 100.0f * (1.0f + g_ccQixieEnhance[q] / 100.0f);
    }
    if ((a->miliType == CC_QIANG && d->miliType == CC_QI) || (a->miliType == CC_QI && d->miliType == CC_GONG) ||
        (a->miliType == CC_GONG && d->miliType == CC_QIANG))
        dmg *= 1.2f;
    dmg *= 0.9f + 0.2f * (float)cc_rand(100) / 100.0f;
    return dmg < 1.0f ? 1 : (int)dmg;
}

static void cc_hit(CCTroop *a, CCTroop *d, int dmg)
{
    if (dmg > d->bingli) dmg = d->bingli;
    d->bingli -= dmg;
    if (d->miliType == CC_WALL) { a->cfDmg += dmg; g_ccCfLoss += dmg; }
    else { a->creDmg += dmg; g_ccLoss[d->side] += dmg; }
    /* fury: damage fills the side's energy; a full bar strikes every enemy in front */
    int e = d->miliType == CC_WALL ? 2 : (cc_is_machine(a->miliType) ? 1 : 0);
    if (a->side == 1) e = 2;
    g_ccEng[e] += dmg;
    if (d->bingli <= 0) cc_kill(d);
}

/* A full energy bar strikes up to three enemies at once: one fury a side a round. */
static void cc_fury(int side)
{
    int e = -1;
    if (side == 0) e = g_ccEng[0] >= g_ccEngStep[0] && g_ccEngStep[0] > 0 ? 0 :
                       (g_ccEng[1] >= g_ccEngStep[1] && g_ccEngStep[1] > 0 ? 1 : -1);
    else if (g_ccEng[2] >= g_ccEngStep[2] && g_ccEngStep[2] > 0) e = 2;
    if (e < 0) return;
    int striker = -1;
    for (int i = 0; i < g_ccTroops.count; i++) {
        CCTroop *t = &g_ccTroops.items[i];
        if (t->side == side && t->alive) { striker = t->index; break; }
    }
    if (striker < 0) return;
    g_ccEng[e] -= g_ccEngStep[e];
    cc_event(CC_ACT_ENERGY_ATTACK, side, striker, 0, e == 1 ? 2 : 1, 0, 0, 0, 0, 0, 0);
    int hits = 0;
    for (int i = 0; i < g_ccTroops.count && hits < 3; i++) {
        CCTroop *o = &g_ccTroops.items[i];
        if (o->side == side || !o->alive || o->miliType == CC_WALL || cc_is_machine(o->miliType)) continue;
        int dmg = o->maxBingli / 10 > 0 ? o->maxBingli / 10 : 1;
        if (dmg > o->bingli) dmg = o->bingli;
        /* index 100 carries one fury hit: the enemy's index and the damage */
        cc_event(CC_ACT_ATTACK, side, CC_FURY_INDEX, o->index, dmg, 0, 0, 0, 0, 0, 0);
        o->bingli -= dmg;
        g_ccLoss[o->side] += dmg;
        hits++;
        if (o->bingli <= 0) cc_kill(o);
    }
}

static int cc_alive(int side)
{
    int n = 0;
    for (int i = 0; i < g_ccTroops.count; i++) {
        CCTroop *t = &g_ccTroops.items[i];
        if (t->side == side && cc_fights(t)) n++;
    }
    return n;
}

LD_API int CC_PollRound(void)
{
    if (g_ccResult != BR_INVALID) return g_ccResult;
    g_ccRound++;
    for (int i = 0; i < g_ccTroops.count; i++) {
        CCTroop *t = &g_ccTroops.items[i];
        if (!t->alive || t->miliType == CC_WALL) continue;
        if (cc_is_machine(t->miliType)) {
            /* engines work on the wall while it stands */
            CCTroop *w = cc_wall();
            if (!w || t->side != 0) continue;
            if (t->miliType == CC_YUNTI) {
                if (!t->climbed) {
                    t->climbed = 1;
                    cc_event(CC_ACT_CLIMB_UP, t->side, t->index, 0, 0, 0, 0, 0, 0, 0, 0);
                }
                continue;
            }
            int dmg = cc_damage(t, w);
            cc_event(CC_ACT_ATTACK, t->side, t->index, w->index, dmg, 0, 0, 0, 0, 0, 0);
            cc_hit(t, w, dmg);
            continue;
        }
        CCTroop *e = cc_nearest_enemy(t);
        if (!e) { cc_event(CC_ACT_IDLE, t->side, t->index, 0, 0, 0, 0, 0, 0, 0, 0); continue; }
        float dx = e->x - t->x, dy = e->y - t->y;
        float d = sqrtf(dx * dx + dy * dy);
        float range = t->miliType == CC_GONG ? 40.0f : 4.0f;
        if (e->miliType == CC_WALL) range = t->miliType == CC_GONG ? 40.0f : 6.0f;
        if (d > range) {
            float step = fminf(t->miliType == CC_QI ? 3.0f : 2.0f, d - range * 0.8f);
            if (step < 0.0f) step = 0.0f;
            t->x += dx / d * step;
            t->y += dy / d * step;
            cc_event(CC_ACT_MOVE, t->side, t->index, (int)(t->x * 100.0f), (int)(t->y * 100.0f), 0, 0, 0, 0, 0, 0);
            continue;
        }
        if (t->side == 0 && t->miliType == CC_QIANG && g_ccHasWall && !t->climbed && cc_wall()) {
            t->climbed = 1;
            cc_event(CC_ACT_CLIMB_UP, t->side, t->index, 0, 0, 0, 0, 0, 0, 0, 0);
            continue;
        }
        int dmg = cc_damage(t, e);
        cc_event(CC_ACT_ATTACK, t->side, t->index, e->index, dmg, 0, 0, 0, 0, 0, 0);
        cc_hit(t, e, dmg);
    }
    cc_fury(0);
    cc_fury(1);

    int attackers = cc_alive(0), defenders = cc_alive(1);
    CCTroop *wall = cc_wall();
    if (attackers == 0) g_ccResult = BR_BLUE_WIN;
    else if (defenders == 0 && g_ccReserve.count == 0 && !wall) g_ccResult = BR_RED_WIN;
    else if (g_ccRound >= CC_MAX_ROUNDS) g_ccResult = BR_BLUE_WIN;
    if (g_ccResult != BR_INVALID) {
        for (int i = 0; i < g_ccTroops.count; i++) {
            CCTroop *t = &g_ccTroops.items[i];
            if (t->alive) cc_event(CC_ACT_FINISH, t->side, t->index, 0, 0, 0, 0, 0, 0, 0, 0);
        }
    }
    return g_ccResult == BR_INVALID ? BR_INVALID : g_ccResult;
}

LD_API int CC_PopBattleEvent(int *stateType, int *side, int *index, int *param1, int *param2, int *param3,
    int *param4, int *param5, int *param6, int *param7, int *param8)
{
    if (g_ccEventRead >= g_ccEvents.count) {
        VEC_CLEAR(g_ccEvents);
        g_ccEventRead = 0;
        return 0;
    }
    CCEvent *e = &g_ccEvents.items[g_ccEventRead++];
    *stateType = e->state;
    *side = e->side;
    *index = e->index;
    *param1 = e->p[0];
    *param2 = e->p[1];
    *param3 = e->p[2];
    *param4 = e->p[3];
    *param5 = e->p[4];
    *param6 = e->p[5];
    *param7 = e->p[6];
    *param8 = e->p[7];
    return 1;
}

LD_API void CC_GetTroopBattleResult(int playerId, int *creDmg, int *chengfangDmg, int *zhangong)
{
    int cre = 0, cf = 0;
    for (int i = 0; i < g_ccTroops.count; i++) {
        CCTroop *t = &g_ccTroops.items[i];
        if (t->playerId != playerId) continue;
        cre += t->creDmg;
        cf += t->cfDmg;
    }
    /* engines count for the player of the troop they serve */
    for (int i = 0; i < g_ccTroops.count; i++) {
        CCTroop *t = &g_ccTroops.items[i];
        if (t->master < 0) continue;
        CCTroop *m = cc_troop(t->side, t->master);
        if (m && m->playerId == playerId) { cre += t->creDmg; cf += t->cfDmg; }
    }
    if (creDmg) *creDmg = cre;
    if (chengfangDmg) *chengfangDmg = cf;
    if (zhangong) *zhangong = (cre + cf) * g_ccDmg2Zhangong / 100;
}

LD_API void CC_GetBattleResult(int *fromDmg, int *tarDmg, int *cfDmg)
{
    if (fromDmg) *fromDmg = g_ccLoss[0];
    if (tarDmg) *tarDmg = g_ccLoss[1];
    if (cfDmg) *cfDmg = g_ccCfLoss;
}

LD_API void CC_AddEnergyStep(int attackCreEng, int attackQixieEng, int ChengzhanDefEng)
{
    g_ccEngStep[0] = attackCreEng;
    g_ccEngStep[1] = attackQixieEng;
    g_ccEngStep[2] = ChengzhanDefEng;
}

LD_API void CC_SetEnergyRate(int qiang, int gong, int qi)
{
    g_ccEnergyRate[0] = qiang > 0 ? qiang : 100;
    g_ccEnergyRate[1] = gong > 0 ? gong : 100;
    g_ccEnergyRate[2] = qi > 0 ? qi : 100;
}

LD_API void CC_SetQixieDmgRate(int yunti, int toushi, int chongche)
{
    g_ccQixieDmgRate[0] = yunti > 0 ? yunti : 100;
    g_ccQixieDmgRate[1] = toushi > 0 ? toushi : 100;
    g_ccQixieDmgRate[2] = chongche > 0 ? chongche : 100;
}

LD_API void CC_SetDmg2ZhangongRate(int rate)
{
    g_ccDmg2Zhangong = rate;
}

LD_API void CC_GetEnergyStep(int *attackCreEngMax, int *attackQixieEngMax, int *ChengzhanDefEngMax, int *attackCreEng,
    int *attackQixieEng, int *defendeEng)
{
    if (attackCreEngMax) *attackCreEngMax = g_ccEngStep[0];
    if (attackQixieEngMax) *attackQixieEngMax = g_ccEngStep[1];
    if (ChengzhanDefEngMax) *ChengzhanDefEngMax = g_ccEngStep[2];
    if (attackCreEng) *attackCreEng = g_ccEng[0];
    if (attackQixieEng) *attackQixieEng = g_ccEng[1];
    if (defendeEng) *defendeEng = g_ccEng[2];
}

LD_API int CC_GetLiveCreatureCount(int side)
{
    return cc_alive(side);
}

LD_API int CC_GetSideBingliLeft(int side)
{
    int n = 0;
    for (int i = 0; i < g_ccTroops.count; i++) {
        CCTroop *t = &g_ccTroops.items[i];
        if (t->side == side && t->alive && t->miliType != CC_WALL && !cc_is_machine(t->miliType)) n += t->bingli;
    }
    if (side == 1)
        for (int i = 0; i < g_ccReserve.count; i++) n += g_ccReserve.items[i].bingli;
    return n;
}

LD_API int CC_GetChengfangLeft(void)
{
    CCTroop *w = cc_wall();
    return w ? w->bingli : 0;
}
