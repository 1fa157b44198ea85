/// <summary>
/// GirlProperty holds one level's cost type, cost and cooldown; GirlEnhance builds it for a given
/// level from the girl's enhance-cost price field and CD upgrade field.
/// </summary>
public class GirlProperty {
    public int costType;
    public int cost;
    public float cd;
}

public class GirlEnhance : IEnhance<GirlProperty> {
    public UpgradeFieldBase cd;
    PriceField cost;

    public GirlEnhance(TechGirl girl) {
        this.cost = new PriceField(girl.EnhanceCost);
        this.cd = CarEnhance.Load(girl.CD);
    }

    public GirlProperty GetLv(int value) {
        GirlProperty gp = new GirlProperty();
        PriceField.Cost c = cost.Get(value);
        gp.cost = c.price;
        gp.costType = c.pt;
        gp.cd = cd.Get(value);
        return gp;
    }
}
