using System.Collections.Generic;

namespace Calratec
{
    /// <summary>
    /// 对象身上正在播放的特效, 同名特效不重复播放
    /// </summary>
    public class CExistEffect
    {
        private List<string> EffectList_ = new List<string>();

        public bool isExist(string name)
        {
            return EffectList_.Contains(name);
        }

        public void AddEffect(string name)
        {
            if (!EffectList_.Contains(name))
            {
                EffectList_.Add(name);
            }
        }

        public void RemoveEffect(string name)
        {
            EffectList_.Remove(name);
        }
    }
}
