namespace EsiToDict.P5xDictLibs
{
  /// <summary>
  /// 実行したい処理を定義する.
  /// </summary>
  internal enum EnumOperation : uint
  {
    /// <summary>
    /// レジスタへの代入
    /// </summary>
    OP_REG_FIRST = 0x1000,
    /// <summary>
    /// Register codes start at 0x1000 so they stay apart from the SDO codes 1 and 2.
    /// </summary>
    OP_REG_OUT = 0x1001, //!< IoProcessへの書込み
    OP_REG_MOV = 0x1002, //!< 他領域からのコピー
    OP_REG_ADD = 0x1003, //!< 加算
    OP_REG_MUL = 0x1004, //!< 乗算
    OP_REG_DIV = 0x1005, //!< 除算
    OP_REG_AND = 0x1006, //!< AND演算
    OP_REG_OR = 0x1007,  //!< OR演算
    OP_REG_XOR = 0x1008, //!< XOR演算
    OP_REG_SHL = 0x1009, //!< エンディアン変換しつつ左シフトして値を格納
    OP_REG_SHR = 0x100A, //!< エンディアン変換しつつ右シフトして値を格納
    OP_REG_JE = 0x100B,  //!< IoProcessの値が期待値と等しいか
    OP_REG_JNE = 0x100C, //!< IoProcessの値が期待値と異なるか
    OP_REG_SLEEP = 0x100D,
    /// <summary>
    /// OP_REG_FIRST and OP_REG_LAST bracket the register codes, so new register operations belong
    /// between 0x1001 and 0x1FFE.
    /// </summary>
    OP_REG_LAST = 0x1FFF,

    /// <summary>
    /// SDOを書き込む
    /// </summary>
    OP_WRITE_SDO = 1,
    /// <summary>
    /// SDOを読み込む
    /// </summary>
    OP_READ_SDO = 2,
  }
}
