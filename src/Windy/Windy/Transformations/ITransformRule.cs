/*
 * Declares the three rule kinds and the base rule contract, which tests a key and reports which
 * kind a rule is.
 */
namespace Windy.Transformations
{
    public enum TransformRuleTypes : int
    {
        VoidTransformRule = 0,

        MonoTransformRule = 1,

        VaryTransformRule = 2,
    }

    public interface ITransformRule<in TKey>
    {
        #region 功能函数。

        bool CheckCondition(TKey key);

        #endregion

        #region 属性。

        TransformRuleTypes RuleType { get; }

        #endregion
    }
}
