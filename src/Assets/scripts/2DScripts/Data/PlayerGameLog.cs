/*
 * Holds a read index and a write index for log records, each kept in an ObscuredInt and exposed as
 * int.
 */
using CodeStage.AntiCheat.ObscuredTypes;

namespace Calratec
{
	public class CPlayerGameLog
	{
		// 当前处理列表的日记记录数
		private ObscuredInt CurReadLogIndex_;
		public int		CurReadLogIndex { get{ return (int)CurReadLogIndex_; } set { CurReadLogIndex_ = value; } }
		
		// 当前日记写入索引
		private ObscuredInt CurWriteLogIndex_;
		public int		CurWriteLogIndex { get{ return (int)CurWriteLogIndex_; } set { CurWriteLogIndex_ = value; } }
	}
}
