/// <summary>
/// 技能栏的回调: 点击技能按钮时由战斗界面处理选择释放技能的英雄
/// </summary>
public interface ISkillChoseInterface
{
    //点击技能按钮
    void ChoseSkillCallBack(CSystemGameSkillManager manager);
}
