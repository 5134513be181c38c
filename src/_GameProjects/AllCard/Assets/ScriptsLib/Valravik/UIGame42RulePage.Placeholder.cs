using UnityEngine;

namespace Valravik
{
    /// <summary>
    /// 占位: 规则页 (UIGame42RulePage.cs) 翻页用的 ViewForDragons 随老虎机大厅引入, 那时引入规则页并删除这个文件;
    /// 在那之前菜单的规则按钮只关掉菜单
    /// </summary>
    public static class UIGame42RulePage
    {
        public static void Oper_OpenRule()
        {
            Debug.Log("UIGame42RulePage: the rules page comes with ViewForDragons");
        }
    }
}
