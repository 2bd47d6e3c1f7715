-- 工程数据库表结构：每次打开数据库时执行，已有的表和数据保持不变
create table if not exists PipePoint (
    Id integer primary key autoincrement,
    ExpNum text not null default '', MapNum text not null default '', MapName text not null default '',
    PipeMaxType text not null default '', PipeMinType text not null default '',
    X real not null default 0, Y real not null default 0, Surf_H real,
    Feature text not null default '', Subsid text not null default '', WellDepth real,
    Belong text not null default '', Pipes integer not null default 0,
    State text not null default '', Remark text not null default '',
    ExpNumX real, ExpNumY real, MapNumX real, MapNumY real, ExplainX real, ExplainY real,
    PsCheQiX real, PsCheQiY real, PsCheQiAngle real
);

create table if not exists PipePline (
    Id integer primary key autoincrement,
    BenExpNum text not null default '', EndExpNum text not null default '',
    PipeMaxType text not null default '', PipeMinType text not null default '',
    BenX real, BenY real, EndX real, EndY real, BenSurf_H real, EndSurf_H real, BenDepth real, EndDepth real,
    D_S text not null default '', Material text not null default '', Buried text not null default '',
    TotalHole integer, UsedHole integer, CabNum integer,
    PressureOrVoltage text not null default '', Belong text not null default '',
    State text not null default '', Remark text not null default '',
    BenPsCheQiX real, BenPsCheQiY real, BenPsCheQiAngle real, EndPsCheQiX real, EndPsCheQiY real, EndPsCheQiAngle real
);

create table if not exists PDA_Point (
    Id integer primary key autoincrement,
    ExpNum text not null default '', PipeType text not null default '',
    X real not null default 0, Y real not null default 0, Surf_H real,
    Feature text not null default '', Subsid text not null default '', Remark text not null default ''
);

create table if not exists PDA_Pline (
    Id integer primary key autoincrement,
    BenExpNum text not null default '', EndExpNum text not null default '', PipeType text not null default '',
    D_S text not null default '', Material text not null default '', BenDepth real, EndDepth real,
    Remark text not null default ''
);

create table if not exists redundantCoordinate (
    Id integer primary key autoincrement,
    ExpNum text not null default '', X real not null default 0, Y real not null default 0, H real not null default 0
);

create table if not exists PipeDataCheck (
    Id integer primary key autoincrement,
    IndexNum integer not null default 0, CheckObject text not null default '', MapName text not null default '',
    ExpNum text not null default '', EndExpNum text not null default '',
    PipeMaxType text not null default '', PipeMinType text not null default '',
    CheckType text not null default '', ErrorContent text not null default '',
    Information text not null default '', Remarks text not null default '',
    X real not null default 0, Y real not null default 0, Angle real not null default 0, PipeId integer not null default 0
);

create table if not exists ScPipeTypeColour (
    Id integer primary key,
    PipeMaxTypeName text not null default '', PipeMinTypeName text not null default '', Code text not null default ''
);

create table if not exists ScPipeSelectList (
    Id integer primary key autoincrement,
    StandardId integer not null, PipeTypeId integer not null, FieldName text not null,
    SelectValues text not null default '',
    unique (StandardId, PipeTypeId, FieldName)
);

-- 管线类型
insert or ignore into ScPipeTypeColour (Id, PipeMaxTypeName, PipeMinTypeName, Code) values
    (1, '给水', '给水', 'JS'), (2, '排水', '雨水', 'YS'), (3, '排水', '污水', 'WS'), (4, '燃气', '燃气', 'RQ'),
    (5, '电力', '电力', 'DL'), (6, '电力', '路灯', 'LD'), (7, '通信', '电信', 'DX');

-- 规范1的属性取值，每行一个字段，取值以逗号分隔
insert or ignore into ScPipeSelectList (StandardId, PipeTypeId, FieldName, SelectValues)
    select 1, Id, '点特征', '直线点,转折点,三通,四通,五通,六通,多通,变径,变材,变深,变坡,预留口,出地,上杆,出测区,入户,起点,终点' from ScPipeTypeColour;
insert or ignore into ScPipeSelectList (StandardId, PipeTypeId, FieldName, SelectValues)
    select 1, Id, '埋设方式', '管埋,直埋,方沟,架空' from ScPipeTypeColour where PipeMaxTypeName not in ('电力', '通信');
insert or ignore into ScPipeSelectList (StandardId, PipeTypeId, FieldName, SelectValues)
    select 1, Id, '埋设方式', '管埋,直埋,管块,方沟,架空' from ScPipeTypeColour where PipeMaxTypeName in ('电力', '通信');
insert or ignore into ScPipeSelectList (StandardId, PipeTypeId, FieldName, SelectValues)
    select 1, Id, '管线材质', '砼,PVC,PE,砖' from ScPipeTypeColour where PipeMaxTypeName = '排水';
insert or ignore into ScPipeSelectList (StandardId, PipeTypeId, FieldName, SelectValues)
    select 1, Id, '管线材质', '铜,铝,PVC,砼' from ScPipeTypeColour where PipeMaxTypeName = '电力';
insert or ignore into ScPipeSelectList (StandardId, PipeTypeId, FieldName, SelectValues)
    select 1, Id, '附属物', '探测点,检查井,出水口,化粪池,雨篦' from ScPipeTypeColour where PipeMaxTypeName = '排水';
insert or ignore into ScPipeSelectList (StandardId, PipeTypeId, FieldName, SelectValues)
    select 1, Id, '附属物', '探测点,检查井,接线箱,变压器,路灯' from ScPipeTypeColour where PipeMaxTypeName = '电力';
insert or ignore into ScPipeSelectList (StandardId, PipeTypeId, FieldName, SelectValues) values
    (1, 1, '管线材质', '铸铁,球墨铸铁,钢,PE,PVC,砼'), (1, 1, '附属物', '探测点,阀门,阀门井,消防栓,水表,检查井'),
    (1, 4, '管线材质', '钢,PE'), (1, 4, '附属物', '探测点,阀门,阀门井,凝水缸'),
    (1, 7, '管线材质', '光纤,铜,PVC'), (1, 7, '附属物', '探测点,人孔,手孔,交接箱');
